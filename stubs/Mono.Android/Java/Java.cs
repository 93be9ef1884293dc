// Stand-in for Mono.Android's Java.Lang / Java.Util bindings (not served here): managed peers whose handles live in the stand-in's JNI table.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Managed Java objects get a handle registered with their peer in the handle table, either
    /// passed to the constructor or created on the first EnsureHandle call, and GetObject resolves
    /// handles back through that table. A zero handle gives null, and when no peer of type T is
    /// bound, InvalidCastException is thrown if T is abstract or lacks the needed constructor.
    /// Dispose does nothing in this stub.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        private IntPtr _handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = value;
            if (value != IntPtr.Zero)
            {
                JniHandles.Bind(value, this);
            }
        }

        internal IntPtr EnsureHandle()
        {
            if (_handle == IntPtr.Zero)
            {
                SetHandle(JniHandles.Add(this), JniHandleOwnership.TransferLocalRef);
            }

            return _handle;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        // The managed peer bound to the handle, or a new T wrapping it (through T's (IntPtr, JniHandleOwnership) constructor).
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            if (JniHandles.Get(handle) is T peer)
            {
                return peer;
            }

            var ctor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (ctor == null || typeof(T).IsAbstract)
            {
                throw new InvalidCastException("Handle 0x" + handle.ToString("x") + " is no " + typeof(T).FullName);
            }

            return (T)ctor.Invoke(new object[] { handle, transfer });
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        // Stand-in only: the managed type this class object names.
        public Type Type { get; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        private readonly string _language;
        private readonly string _country;

        public Locale(string language, string country)
        {
            _language = language ?? "";
            _country = country ?? "";
        }

        public string DisplayName => _country.Length == 0 ? _language : _language + " (" + _country + ")";
    }

    public sealed class UUID : Java.Lang.Object
    {
        public UUID(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
