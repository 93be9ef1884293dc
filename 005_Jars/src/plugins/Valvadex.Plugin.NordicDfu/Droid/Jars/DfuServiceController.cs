/*
 * Xamarin.Android bindings for parts of the Nordic DFU library: a controller that aborts an
 * update, the base service type, the progress-listener interface, and the helper that registers
 * listeners. Each class finds its Java class through JNIEnv.FindClass and caches the class handle
 * and method IDs in static fields on first use. Calls go through JNIEnv, with arguments packed
 * into JValue values.
 */
using System;
using Android.Runtime;

namespace NO.Nordicsemi.Android.Dfu
{
	// Binding of the classes DfuServiceInitiator.Start returns and the head needs to follow and stop an update, in the style of the generated NordicDfu.Forms.cs.
	[global::Android.Runtime.Register ("no/nordicsemi/android/dfu/DfuServiceController", DoNotGenerateAcw=true)]
	public class DfuServiceController : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass with a ref argument stores the handle in java_class_handle and reuses it on
		/// later calls.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("no/nordicsemi/android/dfu/DfuServiceController", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell Java.Lang.Object which Java class and managed type
		/// this binding stands for. Abort compares against them.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DfuServiceController); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object. The ownership flag
		/// says how the managed side treats the JNI reference.
		/// </summary>
		protected DfuServiceController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_abort;
		[Register ("abort", "()V", "")]
		public virtual void Abort ()
		{
			// The method ID is looked up once and then cached in the static field.
			if (id_abort == IntPtr.Zero)
				id_abort = JNIEnv.GetMethodID (class_ref, "abort", "()V");
			// For this exact type, a virtual call is made. For a managed subclass, a non-virtual
			// call runs the Java abort itself, so the call does not dispatch back into the
			// subclass's override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_abort);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "abort", "()V"));
		}
	}

	// The service class DfuServiceInitiator.Start runs the update in; the app subclasses it.
	[global::Android.Runtime.Register ("no/nordicsemi/android/dfu/DfuBaseService", DoNotGenerateAcw=true)]
	public abstract class DfuBaseService : global::Android.App.Service {
	}

	/// <summary>
	/// Each Register maps a method to its Java name and JNI signature. For example,
	/// (Ljava/lang/String;I)V takes a string and an int and returns void.
	/// </summary>
	[Register ("no/nordicsemi/android/dfu/DfuProgressListener", "", "")]
	public interface IDfuProgressListener : IJavaObject {

		[Register ("onDeviceConnecting", "(Ljava/lang/String;)V", "")]
		void OnDeviceConnecting (string deviceAddress);

		[Register ("onDfuProcessStarting", "(Ljava/lang/String;)V", "")]
		void OnDfuProcessStarting (string deviceAddress);

		[Register ("onEnablingDfuMode", "(Ljava/lang/String;)V", "")]
		void OnEnablingDfuMode (string deviceAddress);

		[Register ("onProgressChanged", "(Ljava/lang/String;I)V", "")]
		void OnProgressChanged (string deviceAddress, int percent);

		[Register ("onFirmwareValidating", "(Ljava/lang/String;)V", "")]
		void OnFirmwareValidating (string deviceAddress);

		[Register ("onDeviceDisconnecting", "(Ljava/lang/String;)V", "")]
		void OnDeviceDisconnecting (string deviceAddress);

		[Register ("onDfuCompleted", "(Ljava/lang/String;)V", "")]
		void OnDfuCompleted (string deviceAddress);

		[Register ("onDfuAborted", "(Ljava/lang/String;)V", "")]
		void OnDfuAborted (string deviceAddress);

		[Register ("onError", "(Ljava/lang/String;ILjava/lang/String;)V", "")]
		void OnError (string deviceAddress, int error, string message);
	}

	[global::Android.Runtime.Register ("no/nordicsemi/android/dfu/DfuServiceListenerHelper", DoNotGenerateAcw=true)]
	public class DfuServiceListenerHelper : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("no/nordicsemi/android/dfu/DfuServiceListenerHelper", ref java_class_handle);
			}
		}

		protected DfuServiceListenerHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_registerProgressListener;
		[Register ("registerProgressListener", "(Landroid/content/Context;Lno/nordicsemi/android/dfu/DfuProgressListener;)V", "")]
		public static unsafe void RegisterProgressListener (global::Android.Content.Context p0, IDfuProgressListener p1)
		{
			if (id_registerProgressListener == IntPtr.Zero)
				id_registerProgressListener = JNIEnv.GetStaticMethodID (class_ref, "registerProgressListener", "(Landroid/content/Context;Lno/nordicsemi/android/dfu/DfuProgressListener;)V");
			// stackalloc places the two arguments on the stack for this one call, which is why the
			// method is marked unsafe. The context is passed first, then the listener.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_registerProgressListener, __args);
		}

		static IntPtr id_unregisterProgressListener;
		[Register ("unregisterProgressListener", "(Landroid/content/Context;Lno/nordicsemi/android/dfu/DfuProgressListener;)V", "")]
		public static unsafe void UnregisterProgressListener (global::Android.Content.Context p0, IDfuProgressListener p1)
		{
			// Follows the same lookup-and-call pattern as RegisterProgressListener, with its own
			// cached method ID.
			if (id_unregisterProgressListener == IntPtr.Zero)
				id_unregisterProgressListener = JNIEnv.GetStaticMethodID (class_ref, "unregisterProgressListener", "(Landroid/content/Context;Lno/nordicsemi/android/dfu/DfuProgressListener;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_unregisterProgressListener, __args);
		}
	}
}
