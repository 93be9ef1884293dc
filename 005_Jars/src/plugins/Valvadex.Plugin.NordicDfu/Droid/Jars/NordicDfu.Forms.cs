/*
 * Exposes the Java class no.nordicsemi.android.dfu.DfuServiceInitiator to C# through JNI, so
 * managed code can configure an initiator by chaining setter calls and then call Start to obtain a
 * DfuServiceController. Each Java method is mirrored by a public virtual wrapper, a static field
 * that caches its JNI method ID on first use, and a connector plus a static n_ callback that let
 * Java reach a managed override. All wrappers share the class handle from class_ref and pick
 * virtual or nonvirtual dispatch by comparing GetType() with ThresholdType. An instance needs a
 * non-zero Handle, obtained through a constructor, before any instance wrapper is called; each
 * setter returns whatever initiator the Java method returns, which is what makes chaining
 * possible.
 */
using System;
using Android.Runtime;

namespace NO.Nordicsemi.Android.Dfu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='no.nordicsemi.android.dfu']/class[@name='DfuServiceInitiator']"
	[global::Android.Runtime.Register ("no/nordicsemi/android/dfu/DfuServiceInitiator", DoNotGenerateAcw=true)]
	public class DfuServiceInitiator : global::Java.Lang.Object {

		/// <summary>
		/// Bound to the Java static field DEFAULT_PRN_VALUE by name; as a C# const the value 12 is
		/// compiled into every caller that reads it, so no JNI lookup happens and the number is not
		/// re-read from Java at run time.
		/// </summary>
		[global::Android.Runtime.Register ("DEFAULT_PRN_VALUE")]
		public const int DefaultPrnValue = (int) 12;

		/// <summary>
		/// Bound to the Java field SCOPE_APPLICATION and held as a compile-time constant; it is one
		/// of the two scope values declared here that a caller can pass to SetScope, which forwards
		/// the int unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("SCOPE_APPLICATION")]
		public const int ScopeApplication = (int) 3542;

		/// <summary>
		/// Bound to the Java field SCOPE_SYSTEM_COMPONENTS; like ScopeApplication it is only a
		/// number handed to SetScope, and nothing in this class checks that SetScope receives one
		/// of these two values.
		/// </summary>
		[global::Android.Runtime.Register ("SCOPE_SYSTEM_COMPONENTS")]
		public const int ScopeSystemComponents = (int) 7578;

		/// <summary>
		/// Holds the JNI class reference that JNIEnv.FindClass stores through its ref parameter; it
		/// stays IntPtr.Zero until class_ref is first read and is shared by every method-ID lookup
		/// and static call in this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class once: FindClass fills java_class_handle on the first read and
		/// hands the cached value back afterwards, so every later use of class_ref avoids another
		/// class lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The slash-separated name must match the Java class exactly; if it does not,
				// every method-ID lookup below fails, because each one resolves against this
				// handle.
				return JNIEnv.FindClass ("no/nordicsemi/android/dfu/DfuServiceInitiator", ref java_class_handle);
			}
		}

		/// <summary>
		/// Supplies the Java class for the nonvirtual branch of every instance wrapper, so a
		/// managed subclass still reaches this class's Java implementation rather than its own
		/// override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each instance wrapper compares GetType() with this type: equal means a plain instance of
		/// this class and a virtual JNI call; different means a managed subclass and a nonvirtual
		/// call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (DfuServiceInitiator); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; the transfer argument
		/// tells the base class whether this wrapper takes over the given JNI reference or leaves
		/// it with the caller.
		/// </summary>
		protected DfuServiceInitiator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the constructor's method ID; it is filled only on the path where the object being
		/// built is exactly DfuServiceInitiator, since subclasses construct through their own Java
		/// class.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_;
		/// <summary>
		/// Creates the Java initiator, passing p0 to the Java constructor that takes a String; the
		/// base call starts with no handle, and this body attaches one.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe DfuServiceInitiator (string p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means a Java object is already bound to this managed
			// instance, so the constructor returns without creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// NewString converts p0 into a JNI local reference that the Java constructor receives;
			// the finally block releases it on every path, including the early return for
			// subclasses and any exception thrown by the JNI calls.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// One stack slot is enough because the Java constructor signature
				// (Ljava/lang/String;)V takes a single argument; the slot lives only for this
				// call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// For a managed subclass, the Java class that matches GetType() must be
				// instantiated, so the signature string is passed in place of the cached ID, which
				// belongs to the base Java class only.
				if (GetType () != typeof (DfuServiceInitiator)) {
					// TransferLocalRef makes this wrapper own the local reference returned by
					// StartCreateInstance; SetHandle runs before the Java constructor so Handle is
					// already bound if the constructor calls back into managed code.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor on the object allocated by StartCreateInstance;
					// this split into allocate then construct is why the two calls must stay in
					// this order.
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
					// Returning here skips the base-class path below, so the cached constructor ID
					// is never looked up when only subclasses are constructed.
					return;
				}

				// The ID is looked up lazily the first time a plain DfuServiceInitiator is built
				// and reused for every later construction.
				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				// Same two-step creation as the subclass path, but with class_ref and the cached
				// ID because the object being built is exactly this class.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				// Invokes the Java constructor with the same argument array; __args still holds
				// the string reference, which is deleted only after this call returns.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
			} finally {
				// Frees the local string reference created from p0; Java local references are
				// limited per frame, so skipping this would leak one per construction on threads
				// that stay attached.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches the static method ID; static methods need a separate lookup (GetStaticMethodID),
		/// which is why this field is never shared with an instance method.
		/// </summary>
		static IntPtr id_createDfuNotificationChannel_Landroid_content_Context_;
		/// <summary>
		/// Static wrapper with no Handle involved, so it can be called before any initiator exists;
		/// the Java method takes a Context and returns nothing.
		/// </summary>
		[Register ("createDfuNotificationChannel", "(Landroid/content/Context;)V", "")]
		public static unsafe void CreateDfuNotificationChannel (global::Android.Content.Context p0)
		{
			// The lookup uses GetStaticMethodID against class_ref; a static method needs no
			// virtual or nonvirtual choice, so there is no ThresholdType check in this method.
			if (id_createDfuNotificationChannel_Landroid_content_Context_ == IntPtr.Zero)
				id_createDfuNotificationChannel_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "createDfuNotificationChannel", "(Landroid/content/Context;)V");
			// A single slot holds the Context; JValue takes the wrapper's JNI handle, so no
			// separate reference is created and nothing needs freeing afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// CallStaticVoidMethod returns nothing, so there is no result to wrap and no local
			// reference to take over.
			JNIEnv.CallStaticVoidMethod (class_ref, id_createDfuNotificationChannel_Landroid_content_Context_, __args);
		}

		/// <summary>
		/// Holds the marshalling delegate for disableMtuRequest in a static field so it stays
		/// reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_disableMtuRequest;
		/// <summary>
		/// Connector named in the Register attribute below; the runtime calls it when a Java
		/// subclass overriding disableMtuRequest needs a native entry point, and it builds the
		/// delegate only once.
		/// </summary>
		static Delegate GetDisableMtuRequestHandler ()
		{
			if (cb_disableMtuRequest == null)
				cb_disableMtuRequest = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DisableMtuRequest);
			return cb_disableMtuRequest;
		}

		/// <summary>
		/// Entry point Java calls for an overridden disableMtuRequest: it finds the managed peer
		/// for the Java this, runs the managed virtual method, and converts its result back to a
		/// JNI handle.
		/// </summary>
		static IntPtr n_DisableMtuRequest (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference to this belongs to the JNI caller; taking
			// ownership would delete a reference the Java side still uses.
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a fresh local reference to the returned initiator; a
			// null result from the managed override becomes a null handle.
			return JNIEnv.ToLocalJniHandle (__this.DisableMtuRequest ());
		}

		/// <summary>
		/// Cached instance method ID for disableMtuRequest, filled on the first call and reused
		/// afterwards.
		/// </summary>
		static IntPtr id_disableMtuRequest;
		/// <summary>
		/// The third Register argument names the connector above; that link is what lets a managed
		/// override be called from Java.
		/// </summary>
		[Register ("disableMtuRequest", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetDisableMtuRequestHandler")]
		public virtual DfuServiceInitiator DisableMtuRequest ()
		{
			if (id_disableMtuRequest == IntPtr.Zero)
				id_disableMtuRequest = JNIEnv.GetMethodID (class_ref, "disableMtuRequest", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Exact type match means a virtual JNI call through the cached ID; for a subclass, a
			// virtual call would resolve to the subclass override and come back into managed code,
			// so the base implementation is called nonvirtually instead.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_disableMtuRequest), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disableMtuRequest", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for disableResume, kept static for the same reason as the other callback
		/// delegates: Java holds a native pointer to it.
		/// </summary>
		static Delegate cb_disableResume;
		/// <summary>
		/// Connector for disableResume, referenced by name in its Register attribute and invoked by
		/// the runtime only when a Java subclass routes that method to managed code.
		/// </summary>
		static Delegate GetDisableResumeHandler ()
		{
			if (cb_disableResume == null)
				cb_disableResume = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DisableResume);
			return cb_disableResume;
		}

		/// <summary>
		/// Called from Java with the JNI environment and the receiver; it resolves the managed
		/// object, calls the virtual DisableResume so any override runs, and returns its result as
		/// a local reference.
		/// </summary>
		static IntPtr n_DisableResume (IntPtr jnienv, IntPtr native__this)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DisableResume ());
		}

		/// <summary>
		/// Method ID cache for disableResume; zero means not yet looked up.
		/// </summary>
		static IntPtr id_disableResume;
		[Register ("disableResume", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetDisableResumeHandler")]
		public virtual DfuServiceInitiator DisableResume ()
		{
			if (id_disableResume == IntPtr.Zero)
				id_disableResume = JNIEnv.GetMethodID (class_ref, "disableResume", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Same dispatch choice as the other wrappers; GetType() is compared on each call, so
			// one class can serve both plain instances and subclasses.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_disableResume), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disableResume", "()Lno/nordicsemi/android/dfu/DfuServiceInitiator;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the two-argument setBinOrHex overload that takes an int and a Uri;
		/// each overload has its own cache because the signatures differ.
		/// </summary>
		static Delegate cb_setBinOrHex_ILandroid_net_Uri_;
		static Delegate GetSetBinOrHex_ILandroid_net_Uri_Handler ()
		{
			if (cb_setBinOrHex_ILandroid_net_Uri_ == null)
				cb_setBinOrHex_ILandroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetBinOrHex_ILandroid_net_Uri_);
			return cb_setBinOrHex_ILandroid_net_Uri_;
		}

		/// <summary>
		/// Rebuilds the managed arguments from JNI values: the int passes through unchanged, and
		/// the Uri handle is wrapped without ownership because the reference belongs to the Java
		/// caller.
		/// </summary>
		static IntPtr n_SetBinOrHex_ILandroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p1 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Calling the virtual overload lets a managed override take part; its result is
			// returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.SetBinOrHex (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setBinOrHex(int, Uri); the overloads share a Java name but not a
		/// signature, so each keeps its own ID.
		/// </summary>
		static IntPtr id_setBinOrHex_ILandroid_net_Uri_;
		/// <summary>
		/// Marked obsolete, so C# callers get a compiler warning; the call itself still goes
		/// through to Java unchanged.
		/// </summary>
		[Obsolete (@"deprecated")]
		[Register ("setBinOrHex", "(ILandroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetBinOrHex_ILandroid_net_Uri_Handler")]
		public virtual unsafe DfuServiceInitiator SetBinOrHex (int p0, global::Android.Net.Uri p1)
		{
			if (id_setBinOrHex_ILandroid_net_Uri_ == IntPtr.Zero)
				id_setBinOrHex_ILandroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setBinOrHex", "(ILandroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Two slots, in the order of the Java signature (ILandroid/net/Uri;); swapping them
			// would pass values to the wrong parameters.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// JValue takes the Uri wrapper's existing JNI handle, so unlike a string argument no
			// reference is created here and no finally block is needed.
			__args [1] = new JValue (p1);
			DfuServiceInitiator __ret;
			// Chooses virtual or nonvirtual dispatch as in the other wrappers; the result goes
			// into __ret so both branches share one return.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setBinOrHex_ILandroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBinOrHex", "(ILandroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the three-argument setBinOrHex overload that takes an int, a Uri and
		/// a String.
		/// </summary>
		static Delegate cb_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_;
		static Delegate GetSetBinOrHex_ILandroid_net_Uri_Ljava_lang_String_Handler ()
		{
			if (cb_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_ == null)
				cb_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr>) n_SetBinOrHex_ILandroid_net_Uri_Ljava_lang_String_);
			return cb_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts three JNI arguments: the int passes through, the Uri is wrapped without
		/// ownership, and the string handle is copied into a managed string with GetString, which
		/// leaves the Java reference alone.
		/// </summary>
		static IntPtr n_SetBinOrHex_ILandroid_net_Uri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p1 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			// The three converted values go to the managed virtual overload with the same shape,
			// so an override of that overload is the one reached.
			return JNIEnv.ToLocalJniHandle (__this.SetBinOrHex (p0, p1, p2));
		}

		/// <summary>
		/// Method ID cache for setBinOrHex(int, Uri, String).
		/// </summary>
		static IntPtr id_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_;
		[Obsolete (@"deprecated")]
		[Register ("setBinOrHex", "(ILandroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetBinOrHex_ILandroid_net_Uri_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetBinOrHex (int p0, global::Android.Net.Uri p1, string p2)
		{
			if (id_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_ == IntPtr.Zero)
				id_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBinOrHex", "(ILandroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Created before the try so the finally block only releases a reference that exists;
			// the try then covers every JNI call that uses it.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots ordered to match (ILandroid/net/Uri;Ljava/lang/String;); the string
				// slot holds the local reference from NewString, not the managed string.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				DfuServiceInitiator __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setBinOrHex_ILandroid_net_Uri_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBinOrHex", "(ILandroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				// Returning inside try still runs the finally block, so the string reference is
				// freed after the Java call has finished with it.
				return __ret;
			} finally {
				// Releases the Java string created from p2; it is needed only for the duration of
				// the call.
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Delegate cache for the setBinOrHex overload that takes two ints.
		/// </summary>
		static Delegate cb_setBinOrHex_II;
		static Delegate GetSetBinOrHex_IIHandler ()
		{
			if (cb_setBinOrHex_II == null)
				cb_setBinOrHex_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_SetBinOrHex_II);
			return cb_setBinOrHex_II;
		}

		/// <summary>
		/// Both int arguments pass straight through; only the receiver needs converting into a
		/// managed object.
		/// </summary>
		static IntPtr n_SetBinOrHex_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetBinOrHex (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setBinOrHex(int, int); the signature (II) tells it apart from the
		/// other overloads with the same name.
		/// </summary>
		static IntPtr id_setBinOrHex_II;
		[Obsolete (@"deprecated")]
		[Register ("setBinOrHex", "(II)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetBinOrHex_IIHandler")]
		public virtual unsafe DfuServiceInitiator SetBinOrHex (int p0, int p1)
		{
			if (id_setBinOrHex_II == IntPtr.Zero)
				id_setBinOrHex_II = JNIEnv.GetMethodID (class_ref, "setBinOrHex", "(II)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Both ints are placed in JValue slots in signature order; JValue stores them as Java
			// ints without conversion.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Returns straight from each branch, since there is nothing to clean up afterwards.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setBinOrHex_II, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBinOrHex", "(II)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setBinOrHex(int, String).
		/// </summary>
		static Delegate cb_setBinOrHex_ILjava_lang_String_;
		static Delegate GetSetBinOrHex_ILjava_lang_String_Handler ()
		{
			if (cb_setBinOrHex_ILjava_lang_String_ == null)
				cb_setBinOrHex_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetBinOrHex_ILjava_lang_String_);
			return cb_setBinOrHex_ILjava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string argument into a managed string before calling the virtual
		/// overload; the int is forwarded as is.
		/// </summary>
		static IntPtr n_SetBinOrHex_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetBinOrHex (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setBinOrHex(int, String).
		/// </summary>
		static IntPtr id_setBinOrHex_ILjava_lang_String_;
		[Obsolete (@"deprecated")]
		[Register ("setBinOrHex", "(ILjava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetBinOrHex_ILjava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetBinOrHex (int p0, string p1)
		{
			if (id_setBinOrHex_ILjava_lang_String_ == IntPtr.Zero)
				id_setBinOrHex_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBinOrHex", "(ILjava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// The Java string reference must outlive both possible calls below, which is why it is
			// created here and released only in the finally block.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				DfuServiceInitiator __ret;
				// Either branch may throw; the finally block still deletes the string reference in
				// that case.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setBinOrHex_ILjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBinOrHex", "(ILjava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the Java copy of p1 after the call, whatever the outcome.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Delegate cache for setCurrentMtu.
		/// </summary>
		static Delegate cb_setCurrentMtu_I;
		static Delegate GetSetCurrentMtu_IHandler ()
		{
			if (cb_setCurrentMtu_I == null)
				cb_setCurrentMtu_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetCurrentMtu_I);
			return cb_setCurrentMtu_I;
		}

		/// <summary>
		/// Java-side entry for an overridden setCurrentMtu; the int arrives as a plain value and is
		/// handed to the managed virtual method.
		/// </summary>
		static IntPtr n_SetCurrentMtu_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCurrentMtu (p0));
		}

		/// <summary>
		/// Method ID cache for setCurrentMtu.
		/// </summary>
		static IntPtr id_setCurrentMtu_I;
		[Register ("setCurrentMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCurrentMtu_IHandler")]
		public virtual unsafe DfuServiceInitiator SetCurrentMtu (int p0)
		{
			if (id_setCurrentMtu_I == IntPtr.Zero)
				id_setCurrentMtu_I = JNIEnv.GetMethodID (class_ref, "setCurrentMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same virtual-versus-nonvirtual choice as the other instance wrappers, keyed on the
			// runtime type of this object.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCurrentMtu_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setCustomUuidsForButtonlessDfuWithBondSharing.
		/// </summary>
		static Delegate cb_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate GetSetCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Wraps the two Java UUID arguments without taking ownership before calling the managed
		/// virtual method, since both references belong to the Java caller.
		/// </summary>
		static IntPtr n_SetCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p0 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p1 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCustomUuidsForButtonlessDfuWithBondSharing (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setCustomUuidsForButtonlessDfuWithBondSharing.
		/// </summary>
		static IntPtr id_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		[Register ("setCustomUuidsForButtonlessDfuWithBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe DfuServiceInitiator SetCustomUuidsForButtonlessDfuWithBondSharing (global::Java.Util.UUID p0, global::Java.Util.UUID p1)
		{
			if (id_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_ == IntPtr.Zero)
				id_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_ = JNIEnv.GetMethodID (class_ref, "setCustomUuidsForButtonlessDfuWithBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// The UUID wrappers are passed by their existing JNI handles, so nothing extra has to
			// be created or freed.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			DfuServiceInitiator __ret;
			// The result is wrapped with TransferLocalRef in both branches, taking over the local
			// reference the JNI call returns.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCustomUuidsForButtonlessDfuWithBondSharing_Ljava_util_UUID_Ljava_util_UUID_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCustomUuidsForButtonlessDfuWithBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setCustomUuidsForButtonlessDfuWithoutBondSharing.
		/// </summary>
		static Delegate cb_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate GetSetCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Same conversion pattern as the bond-sharing variant: the receiver and both UUIDs are
		/// wrapped without ownership before the managed call.
		/// </summary>
		static IntPtr n_SetCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p0 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p1 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCustomUuidsForButtonlessDfuWithoutBondSharing (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setCustomUuidsForButtonlessDfuWithoutBondSharing.
		/// </summary>
		static IntPtr id_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_;
		[Register ("setCustomUuidsForButtonlessDfuWithoutBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe DfuServiceInitiator SetCustomUuidsForButtonlessDfuWithoutBondSharing (global::Java.Util.UUID p0, global::Java.Util.UUID p1)
		{
			if (id_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_ == IntPtr.Zero)
				id_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_ = JNIEnv.GetMethodID (class_ref, "setCustomUuidsForButtonlessDfuWithoutBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Two slots, filled in the order of the Java parameters.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			DfuServiceInitiator __ret;
			// Dispatch as elsewhere; the nonvirtual branch looks the method up on ThresholdClass
			// each time it runs.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCustomUuidsForButtonlessDfuWithoutBondSharing_Ljava_util_UUID_Ljava_util_UUID_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCustomUuidsForButtonlessDfuWithoutBondSharing", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setCustomUuidsForExperimentalButtonlessDfu.
		/// </summary>
		static Delegate cb_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate GetSetCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Converts the receiver and both UUID handles to managed wrappers, then lets the virtual
		/// method, or an override of it, produce the result.
		/// </summary>
		static IntPtr n_SetCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p0 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p1 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCustomUuidsForExperimentalButtonlessDfu (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setCustomUuidsForExperimentalButtonlessDfu.
		/// </summary>
		static IntPtr id_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_;
		[Register ("setCustomUuidsForExperimentalButtonlessDfu", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe DfuServiceInitiator SetCustomUuidsForExperimentalButtonlessDfu (global::Java.Util.UUID p0, global::Java.Util.UUID p1)
		{
			if (id_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_ == IntPtr.Zero)
				id_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_ = JNIEnv.GetMethodID (class_ref, "setCustomUuidsForExperimentalButtonlessDfu", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			DfuServiceInitiator __ret;
			// Exact type gives a virtual JNI call; a subclass gives a nonvirtual call to this
			// class's Java implementation.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCustomUuidsForExperimentalButtonlessDfu_Ljava_util_UUID_Ljava_util_UUID_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCustomUuidsForExperimentalButtonlessDfu", "(Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setCustomUuidsForLegacyDfu, the only setter in this class that takes
		/// four arguments.
		/// </summary>
		static Delegate cb_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate GetSetCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Wraps all four UUID handles without ownership and forwards them in order to the managed
		/// virtual method.
		/// </summary>
		static IntPtr n_SetCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p0 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p1 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p2 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p3 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p3, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCustomUuidsForLegacyDfu (p0, p1, p2, p3));
		}

		/// <summary>
		/// Method ID cache for setCustomUuidsForLegacyDfu.
		/// </summary>
		static IntPtr id_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		[Register ("setCustomUuidsForLegacyDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe DfuServiceInitiator SetCustomUuidsForLegacyDfu (global::Java.Util.UUID p0, global::Java.Util.UUID p1, global::Java.Util.UUID p2, global::Java.Util.UUID p3)
		{
			if (id_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ == IntPtr.Zero)
				id_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ = JNIEnv.GetMethodID (class_ref, "setCustomUuidsForLegacyDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Four slots, one per UUID, indexed 0 to 3 in parameter order.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			DfuServiceInitiator __ret;
			// Same dispatch choice as the other wrappers; the four-slot array is passed to
			// whichever call runs.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCustomUuidsForLegacyDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCustomUuidsForLegacyDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setCustomUuidsForSecureDfu.
		/// </summary>
		static Delegate cb_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate GetSetCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Converts three UUID handles and calls the managed virtual method with them in the same
		/// order.
		/// </summary>
		static IntPtr n_SetCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p0 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p1 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID p2 = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCustomUuidsForSecureDfu (p0, p1, p2));
		}

		/// <summary>
		/// Method ID cache for setCustomUuidsForSecureDfu.
		/// </summary>
		static IntPtr id_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_;
		[Register ("setCustomUuidsForSecureDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe DfuServiceInitiator SetCustomUuidsForSecureDfu (global::Java.Util.UUID p0, global::Java.Util.UUID p1, global::Java.Util.UUID p2)
		{
			if (id_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ == IntPtr.Zero)
				id_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_ = JNIEnv.GetMethodID (class_ref, "setCustomUuidsForSecureDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Three slots matching the three UUID parameters of the Java signature.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			DfuServiceInitiator __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setCustomUuidsForSecureDfu_Ljava_util_UUID_Ljava_util_UUID_Ljava_util_UUID_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCustomUuidsForSecureDfu", "(Ljava/util/UUID;Ljava/util/UUID;Ljava/util/UUID;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setDeviceName.
		/// </summary>
		static Delegate cb_setDeviceName_Ljava_lang_String_;
		static Delegate GetSetDeviceName_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceName_Ljava_lang_String_ == null)
				cb_setDeviceName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDeviceName_Ljava_lang_String_);
			return cb_setDeviceName_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string with GetString and passes it to the virtual
		/// SetDeviceName so an override receives a C# string.
		/// </summary>
		static IntPtr n_SetDeviceName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDeviceName (p0));
		}

		/// <summary>
		/// Method ID cache for setDeviceName.
		/// </summary>
		static IntPtr id_setDeviceName_Ljava_lang_String_;
		[Register ("setDeviceName", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetDeviceName_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetDeviceName (string p0)
		{
			if (id_setDeviceName_Ljava_lang_String_ == IntPtr.Zero)
				id_setDeviceName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDeviceName", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// Local reference for the device name, released in the finally block once the Java
			// call has returned.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				DfuServiceInitiator __ret;
				// The string reference in __args stays valid across either call because it is
				// deleted only afterwards.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setDeviceName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDeviceName", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the Java string created from p0.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setDisableNotification; the Func type carries the flag as a managed
		/// bool.
		/// </summary>
		static Delegate cb_setDisableNotification_Z;
		static Delegate GetSetDisableNotification_ZHandler ()
		{
			if (cb_setDisableNotification_Z == null)
				cb_setDisableNotification_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableNotification_Z);
			return cb_setDisableNotification_Z;
		}

		/// <summary>
		/// The boolean arrives already marshalled to bool and is passed to the virtual method
		/// unchanged.
		/// </summary>
		static IntPtr n_SetDisableNotification_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableNotification (p0));
		}

		/// <summary>
		/// Method ID cache for setDisableNotification; the Z in the signature is the JNI code for a
		/// Java boolean.
		/// </summary>
		static IntPtr id_setDisableNotification_Z;
		[Register ("setDisableNotification", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetDisableNotification_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetDisableNotification (bool p0)
		{
			if (id_setDisableNotification_Z == IntPtr.Zero)
				id_setDisableNotification_Z = JNIEnv.GetMethodID (class_ref, "setDisableNotification", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// The bool is stored in a JValue as a Java boolean, matching the (Z) signature.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setDisableNotification_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDisableNotification", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setForceDfu.
		/// </summary>
		static Delegate cb_setForceDfu_Z;
		static Delegate GetSetForceDfu_ZHandler ()
		{
			if (cb_setForceDfu_Z == null)
				cb_setForceDfu_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetForceDfu_Z);
			return cb_setForceDfu_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed virtual SetForceDfu and returns its result as a
		/// new local reference.
		/// </summary>
		static IntPtr n_SetForceDfu_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetForceDfu (p0));
		}

		/// <summary>
		/// Method ID cache for setForceDfu.
		/// </summary>
		static IntPtr id_setForceDfu_Z;
		[Register ("setForceDfu", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetForceDfu_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetForceDfu (bool p0)
		{
			if (id_setForceDfu_Z == IntPtr.Zero)
				id_setForceDfu_Z = JNIEnv.GetMethodID (class_ref, "setForceDfu", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setForceDfu_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setForceDfu", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setForeground.
		/// </summary>
		static Delegate cb_setForeground_Z;
		static Delegate GetSetForeground_ZHandler ()
		{
			if (cb_setForeground_Z == null)
				cb_setForeground_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetForeground_Z);
			return cb_setForeground_Z;
		}

		/// <summary>
		/// Java-side entry for an overridden setForeground, following the same wrap, call and
		/// return steps as the other boolean setters.
		/// </summary>
		static IntPtr n_SetForeground_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetForeground (p0));
		}

		/// <summary>
		/// Method ID cache for setForeground.
		/// </summary>
		static IntPtr id_setForeground_Z;
		[Register ("setForeground", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetForeground_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetForeground (bool p0)
		{
			if (id_setForeground_Z == IntPtr.Zero)
				id_setForeground_Z = JNIEnv.GetMethodID (class_ref, "setForeground", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setForeground_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setForeground", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the setInitFile overload that takes a Uri.
		/// </summary>
		static Delegate cb_setInitFile_Landroid_net_Uri_;
		static Delegate GetSetInitFile_Landroid_net_Uri_Handler ()
		{
			if (cb_setInitFile_Landroid_net_Uri_ == null)
				cb_setInitFile_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetInitFile_Landroid_net_Uri_);
			return cb_setInitFile_Landroid_net_Uri_;
		}

		/// <summary>
		/// Wraps the incoming Uri handle without ownership and calls the managed virtual
		/// SetInitFile(Uri).
		/// </summary>
		static IntPtr n_SetInitFile_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetInitFile (p0));
		}

		/// <summary>
		/// Method ID cache for setInitFile(Uri); there are four setInitFile overloads, each with
		/// its own cache.
		/// </summary>
		static IntPtr id_setInitFile_Landroid_net_Uri_;
		[Obsolete (@"deprecated")]
		[Register ("setInitFile", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetInitFile_Landroid_net_Uri_Handler")]
		public virtual unsafe DfuServiceInitiator SetInitFile (global::Android.Net.Uri p0)
		{
			if (id_setInitFile_Landroid_net_Uri_ == IntPtr.Zero)
				id_setInitFile_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setInitFile", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			DfuServiceInitiator __ret;
			// The result is stored in __ret before returning, as in the other overloads with
			// reference arguments.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setInitFile_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setInitFile", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setInitFile(Uri, String).
		/// </summary>
		static Delegate cb_setInitFile_Landroid_net_Uri_Ljava_lang_String_;
		static Delegate GetSetInitFile_Landroid_net_Uri_Ljava_lang_String_Handler ()
		{
			if (cb_setInitFile_Landroid_net_Uri_Ljava_lang_String_ == null)
				cb_setInitFile_Landroid_net_Uri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetInitFile_Landroid_net_Uri_Ljava_lang_String_);
			return cb_setInitFile_Landroid_net_Uri_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the Uri and copies the string before calling the two-argument managed overload.
		/// </summary>
		static IntPtr n_SetInitFile_Landroid_net_Uri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetInitFile (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setInitFile(Uri, String).
		/// </summary>
		static IntPtr id_setInitFile_Landroid_net_Uri_Ljava_lang_String_;
		[Obsolete (@"deprecated")]
		[Register ("setInitFile", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetInitFile_Landroid_net_Uri_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetInitFile (global::Android.Net.Uri p0, string p1)
		{
			if (id_setInitFile_Landroid_net_Uri_Ljava_lang_String_ == IntPtr.Zero)
				id_setInitFile_Landroid_net_Uri_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setInitFile", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			// The Java string for p1 is created before the try so the finally block always has a
			// valid reference to delete.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				DfuServiceInitiator __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setInitFile_Landroid_net_Uri_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setInitFile", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the Java copy of p1; the Uri needs no release because its handle still
				// belongs to its wrapper.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Delegate cache for setInitFile(int).
		/// </summary>
		static Delegate cb_setInitFile_I;
		static Delegate GetSetInitFile_IHandler ()
		{
			if (cb_setInitFile_I == null)
				cb_setInitFile_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetInitFile_I);
			return cb_setInitFile_I;
		}

		/// <summary>
		/// The int passes through unchanged to the managed virtual SetInitFile(int).
		/// </summary>
		static IntPtr n_SetInitFile_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetInitFile (p0));
		}

		/// <summary>
		/// Method ID cache for setInitFile(int).
		/// </summary>
		static IntPtr id_setInitFile_I;
		[Obsolete (@"deprecated")]
		[Register ("setInitFile", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetInitFile_IHandler")]
		public virtual unsafe DfuServiceInitiator SetInitFile (int p0)
		{
			if (id_setInitFile_I == IntPtr.Zero)
				id_setInitFile_I = JNIEnv.GetMethodID (class_ref, "setInitFile", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setInitFile_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setInitFile", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setInitFile(String).
		/// </summary>
		static Delegate cb_setInitFile_Ljava_lang_String_;
		static Delegate GetSetInitFile_Ljava_lang_String_Handler ()
		{
			if (cb_setInitFile_Ljava_lang_String_ == null)
				cb_setInitFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetInitFile_Ljava_lang_String_);
			return cb_setInitFile_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string argument into a managed string before calling the virtual
		/// overload.
		/// </summary>
		static IntPtr n_SetInitFile_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetInitFile (p0));
		}

		/// <summary>
		/// Method ID cache for setInitFile(String).
		/// </summary>
		static IntPtr id_setInitFile_Ljava_lang_String_;
		[Obsolete (@"deprecated")]
		[Register ("setInitFile", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetInitFile_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetInitFile (string p0)
		{
			if (id_setInitFile_Ljava_lang_String_ == IntPtr.Zero)
				id_setInitFile_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setInitFile", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				DfuServiceInitiator __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setInitFile_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setInitFile", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the Java string created from p0 after the call, on success or failure.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setKeepBond.
		/// </summary>
		static Delegate cb_setKeepBond_Z;
		static Delegate GetSetKeepBond_ZHandler ()
		{
			if (cb_setKeepBond_Z == null)
				cb_setKeepBond_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetKeepBond_Z);
			return cb_setKeepBond_Z;
		}

		/// <summary>
		/// Forwards the boolean flag to the managed virtual SetKeepBond.
		/// </summary>
		static IntPtr n_SetKeepBond_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetKeepBond (p0));
		}

		/// <summary>
		/// Method ID cache for setKeepBond.
		/// </summary>
		static IntPtr id_setKeepBond_Z;
		[Register ("setKeepBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetKeepBond_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetKeepBond (bool p0)
		{
			if (id_setKeepBond_Z == IntPtr.Zero)
				id_setKeepBond_Z = JNIEnv.GetMethodID (class_ref, "setKeepBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setKeepBond_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setKeepBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setMtu.
		/// </summary>
		static Delegate cb_setMtu_I;
		static Delegate GetSetMtu_IHandler ()
		{
			if (cb_setMtu_I == null)
				cb_setMtu_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetMtu_I);
			return cb_setMtu_I;
		}

		/// <summary>
		/// Java-side entry for an overridden setMtu, forwarding the int to the managed method.
		/// </summary>
		static IntPtr n_SetMtu_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMtu (p0));
		}

		/// <summary>
		/// Method ID cache for setMtu, kept apart from setCurrentMtu because the Java names differ
		/// even though both take one int.
		/// </summary>
		static IntPtr id_setMtu_I;
		[Register ("setMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetMtu_IHandler")]
		public virtual unsafe DfuServiceInitiator SetMtu (int p0)
		{
			if (id_setMtu_I == IntPtr.Zero)
				id_setMtu_I = JNIEnv.GetMethodID (class_ref, "setMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setMtu_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMtu", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setPacketsReceiptNotificationsEnabled.
		/// </summary>
		static Delegate cb_setPacketsReceiptNotificationsEnabled_Z;
		static Delegate GetSetPacketsReceiptNotificationsEnabled_ZHandler ()
		{
			if (cb_setPacketsReceiptNotificationsEnabled_Z == null)
				cb_setPacketsReceiptNotificationsEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetPacketsReceiptNotificationsEnabled_Z);
			return cb_setPacketsReceiptNotificationsEnabled_Z;
		}

		/// <summary>
		/// Forwards the boolean to the managed virtual method and returns its result as a local
		/// reference.
		/// </summary>
		static IntPtr n_SetPacketsReceiptNotificationsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetPacketsReceiptNotificationsEnabled (p0));
		}

		/// <summary>
		/// Method ID cache for setPacketsReceiptNotificationsEnabled.
		/// </summary>
		static IntPtr id_setPacketsReceiptNotificationsEnabled_Z;
		[Register ("setPacketsReceiptNotificationsEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetPacketsReceiptNotificationsEnabled_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetPacketsReceiptNotificationsEnabled (bool p0)
		{
			if (id_setPacketsReceiptNotificationsEnabled_Z == IntPtr.Zero)
				id_setPacketsReceiptNotificationsEnabled_Z = JNIEnv.GetMethodID (class_ref, "setPacketsReceiptNotificationsEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setPacketsReceiptNotificationsEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPacketsReceiptNotificationsEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setPacketsReceiptNotificationsValue.
		/// </summary>
		static Delegate cb_setPacketsReceiptNotificationsValue_I;
		static Delegate GetSetPacketsReceiptNotificationsValue_IHandler ()
		{
			if (cb_setPacketsReceiptNotificationsValue_I == null)
				cb_setPacketsReceiptNotificationsValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetPacketsReceiptNotificationsValue_I);
			return cb_setPacketsReceiptNotificationsValue_I;
		}

		/// <summary>
		/// Forwards the int to the managed virtual SetPacketsReceiptNotificationsValue.
		/// </summary>
		static IntPtr n_SetPacketsReceiptNotificationsValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetPacketsReceiptNotificationsValue (p0));
		}

		/// <summary>
		/// Method ID cache for setPacketsReceiptNotificationsValue.
		/// </summary>
		static IntPtr id_setPacketsReceiptNotificationsValue_I;
		[Register ("setPacketsReceiptNotificationsValue", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetPacketsReceiptNotificationsValue_IHandler")]
		public virtual unsafe DfuServiceInitiator SetPacketsReceiptNotificationsValue (int p0)
		{
			if (id_setPacketsReceiptNotificationsValue_I == IntPtr.Zero)
				id_setPacketsReceiptNotificationsValue_I = JNIEnv.GetMethodID (class_ref, "setPacketsReceiptNotificationsValue", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setPacketsReceiptNotificationsValue_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPacketsReceiptNotificationsValue", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setRestoreBond.
		/// </summary>
		static Delegate cb_setRestoreBond_Z;
		static Delegate GetSetRestoreBond_ZHandler ()
		{
			if (cb_setRestoreBond_Z == null)
				cb_setRestoreBond_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetRestoreBond_Z);
			return cb_setRestoreBond_Z;
		}

		/// <summary>
		/// Forwards the boolean to the managed virtual SetRestoreBond.
		/// </summary>
		static IntPtr n_SetRestoreBond_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetRestoreBond (p0));
		}

		/// <summary>
		/// Method ID cache for setRestoreBond.
		/// </summary>
		static IntPtr id_setRestoreBond_Z;
		[Register ("setRestoreBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetRestoreBond_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetRestoreBond (bool p0)
		{
			if (id_setRestoreBond_Z == IntPtr.Zero)
				id_setRestoreBond_Z = JNIEnv.GetMethodID (class_ref, "setRestoreBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setRestoreBond_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRestoreBond", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setScope.
		/// </summary>
		static Delegate cb_setScope_I;
		static Delegate GetSetScope_IHandler ()
		{
			if (cb_setScope_I == null)
				cb_setScope_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetScope_I);
			return cb_setScope_I;
		}

		/// <summary>
		/// Forwards the int scope to the managed virtual SetScope.
		/// </summary>
		static IntPtr n_SetScope_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetScope (p0));
		}

		/// <summary>
		/// Method ID cache for setScope.
		/// </summary>
		static IntPtr id_setScope_I;
		[Register ("setScope", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetScope_IHandler")]
		public virtual unsafe DfuServiceInitiator SetScope (int p0)
		{
			if (id_setScope_I == IntPtr.Zero)
				id_setScope_I = JNIEnv.GetMethodID (class_ref, "setScope", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setScope_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setScope", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled.
		/// </summary>
		static Delegate cb_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z;
		static Delegate GetSetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_ZHandler ()
		{
			if (cb_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z == null)
				cb_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z);
			return cb_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z;
		}

		/// <summary>
		/// Forwards the boolean to the managed virtual method of the same name.
		/// </summary>
		static IntPtr n_SetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled (p0));
		}

		/// <summary>
		/// Method ID cache for setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled.
		/// </summary>
		static IntPtr id_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z;
		[Register ("setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_ZHandler")]
		public virtual unsafe DfuServiceInitiator SetUnsafeExperimentalButtonlessServiceInSecureDfuEnabled (bool p0)
		{
			if (id_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z == IntPtr.Zero)
				id_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z = JNIEnv.GetMethodID (class_ref, "setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUnsafeExperimentalButtonlessServiceInSecureDfuEnabled", "(Z)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the setZip overload that takes a Uri; there are four setZip
		/// overloads, each with its own delegate.
		/// </summary>
		static Delegate cb_setZip_Landroid_net_Uri_;
		static Delegate GetSetZip_Landroid_net_Uri_Handler ()
		{
			if (cb_setZip_Landroid_net_Uri_ == null)
				cb_setZip_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetZip_Landroid_net_Uri_);
			return cb_setZip_Landroid_net_Uri_;
		}

		/// <summary>
		/// Wraps the Uri handle without ownership and calls the managed virtual SetZip(Uri).
		/// </summary>
		static IntPtr n_SetZip_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetZip (p0));
		}

		/// <summary>
		/// Method ID cache for setZip(Uri).
		/// </summary>
		static IntPtr id_setZip_Landroid_net_Uri_;
		[Register ("setZip", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetZip_Landroid_net_Uri_Handler")]
		public virtual unsafe DfuServiceInitiator SetZip (global::Android.Net.Uri p0)
		{
			if (id_setZip_Landroid_net_Uri_ == IntPtr.Zero)
				id_setZip_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setZip", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			DfuServiceInitiator __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setZip_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZip", "(Landroid/net/Uri;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for setZip(Uri, String).
		/// </summary>
		static Delegate cb_setZip_Landroid_net_Uri_Ljava_lang_String_;
		static Delegate GetSetZip_Landroid_net_Uri_Ljava_lang_String_Handler ()
		{
			if (cb_setZip_Landroid_net_Uri_Ljava_lang_String_ == null)
				cb_setZip_Landroid_net_Uri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetZip_Landroid_net_Uri_Ljava_lang_String_);
			return cb_setZip_Landroid_net_Uri_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the Uri and copies the string before calling the two-argument managed overload.
		/// </summary>
		static IntPtr n_SetZip_Landroid_net_Uri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetZip (p0, p1));
		}

		/// <summary>
		/// Method ID cache for setZip(Uri, String).
		/// </summary>
		static IntPtr id_setZip_Landroid_net_Uri_Ljava_lang_String_;
		[Register ("setZip", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetZip_Landroid_net_Uri_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetZip (global::Android.Net.Uri p0, string p1)
		{
			if (id_setZip_Landroid_net_Uri_Ljava_lang_String_ == IntPtr.Zero)
				id_setZip_Landroid_net_Uri_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setZip", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				DfuServiceInitiator __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setZip_Landroid_net_Uri_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZip", "(Landroid/net/Uri;Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the Java copy of p1 after either dispatch branch has run.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Delegate cache for setZip(int).
		/// </summary>
		static Delegate cb_setZip_I;
		static Delegate GetSetZip_IHandler ()
		{
			if (cb_setZip_I == null)
				cb_setZip_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetZip_I);
			return cb_setZip_I;
		}

		/// <summary>
		/// Forwards the int to the managed virtual SetZip(int).
		/// </summary>
		static IntPtr n_SetZip_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetZip (p0));
		}

		/// <summary>
		/// Method ID cache for setZip(int).
		/// </summary>
		static IntPtr id_setZip_I;
		[Register ("setZip", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetZip_IHandler")]
		public virtual unsafe DfuServiceInitiator SetZip (int p0)
		{
			if (id_setZip_I == IntPtr.Zero)
				id_setZip_I = JNIEnv.GetMethodID (class_ref, "setZip", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setZip_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZip", "(I)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for setZip(String).
		/// </summary>
		static Delegate cb_setZip_Ljava_lang_String_;
		static Delegate GetSetZip_Ljava_lang_String_Handler ()
		{
			if (cb_setZip_Ljava_lang_String_ == null)
				cb_setZip_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetZip_Ljava_lang_String_);
			return cb_setZip_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string and calls the virtual SetZip(string).
		/// </summary>
		static IntPtr n_SetZip_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetZip (p0));
		}

		/// <summary>
		/// Method ID cache for setZip(String).
		/// </summary>
		static IntPtr id_setZip_Ljava_lang_String_;
		[Register ("setZip", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;", "GetSetZip_Ljava_lang_String_Handler")]
		public virtual unsafe DfuServiceInitiator SetZip (string p0)
		{
			if (id_setZip_Ljava_lang_String_ == IntPtr.Zero)
				id_setZip_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setZip", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				DfuServiceInitiator __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallObjectMethod (Handle, id_setZip_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZip", "(Ljava/lang/String;)Lno/nordicsemi/android/dfu/DfuServiceInitiator;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the Java string created from p0.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for start, the only wrapped instance method that returns something other
		/// than a DfuServiceInitiator.
		/// </summary>
		static Delegate cb_start_Landroid_content_Context_Ljava_lang_Class_;
		static Delegate GetStart_Landroid_content_Context_Ljava_lang_Class_Handler ()
		{
			if (cb_start_Landroid_content_Context_Ljava_lang_Class_ == null)
				cb_start_Landroid_content_Context_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Start_Landroid_content_Context_Ljava_lang_Class_);
			return cb_start_Landroid_content_Context_Ljava_lang_Class_;
		}

		/// <summary>
		/// Wraps the Context and Class handles without ownership, calls the managed virtual Start,
		/// and returns the controller as a new local reference.
		/// </summary>
		static IntPtr n_Start_Landroid_content_Context_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			DfuServiceInitiator __this = global::Java.Lang.Object.GetObject<DfuServiceInitiator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Start (p0, p1));
		}

		/// <summary>
		/// Method ID cache for start; its signature ends in DfuServiceController, which is the type
		/// the result is wrapped as.
		/// </summary>
		static IntPtr id_start_Landroid_content_Context_Ljava_lang_Class_;
		[Register ("start", "(Landroid/content/Context;Ljava/lang/Class;)Lno/nordicsemi/android/dfu/DfuServiceController;", "GetStart_Landroid_content_Context_Ljava_lang_Class_Handler")]
		public virtual unsafe DfuServiceController Start (global::Android.Content.Context p0, global::Java.Lang.Class p1)
		{
			if (id_start_Landroid_content_Context_Ljava_lang_Class_ == IntPtr.Zero)
				id_start_Landroid_content_Context_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "start", "(Landroid/content/Context;Ljava/lang/Class;)Lno/nordicsemi/android/dfu/DfuServiceController;");
			// Two slots in signature order, Context first and Class second; both are passed by
			// their wrappers' existing handles.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			DfuServiceController __ret;
			// Same dispatch rule as the setters, but the result is wrapped as DfuServiceController
			// rather than as an initiator.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<DfuServiceController> (JNIEnv.CallObjectMethod (Handle, id_start_Landroid_content_Context_Ljava_lang_Class_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<DfuServiceController> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "start", "(Landroid/content/Context;Ljava/lang/Class;)Lno/nordicsemi/android/dfu/DfuServiceController;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
	}
}
