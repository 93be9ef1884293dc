// Stand-in for Mono.Android's Java interop (not served here): JNI handles kept in a managed table, JNI calls dispatched to registered managed stand-ins instead of a JVM.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // Resource ids are the designer's constants already; nothing to update.
        public static void UpdateIdValues()
        {
        }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            // Hands back the same delegate; Mono.Android instead wraps it in a new delegate that
            // catches managed exceptions and passes them on to the Java side.
            return dlg;
        }
    }

    // Stand-in only: one Java call as the managed stand-in of a Java class receives it.
    public sealed class JniCall
    {
        public string ClassName { get; internal set; }

        public string MethodName { get; internal set; }

        public string Signature { get; internal set; }

        public bool IsStatic { get; internal set; }

        // The managed peer the call is made on (null for static calls).
        public Java.Lang.Object Target { get; internal set; }

        // Arguments as managed values: bool, int, long, string, Java.Lang.Object or null.
        public object[] Arguments { get; internal set; }
    }

    // Stand-in only: where a stand-in of a Java library (e.g. the Nordic DFU one) answers the calls of its binding.
    // The handler returns the call's result: a Java.Lang.Object, a string, a boxed primitive or null.
    public static class JniDispatcher
    {
        private static readonly Dictionary<string, Func<JniCall, object>> _handlers = new Dictionary<string, Func<JniCall, object>>();

        public static void Register(string javaClassName, Func<JniCall, object> handler)
        {
            lock (_handlers)
            {
                _handlers[javaClassName] = handler;
            }
        }

        internal static object Dispatch(JniCall call)
        {
            Func<JniCall, object> handler;
            lock (_handlers)
            {
                _handlers.TryGetValue(call.ClassName, out handler);
            }

            if (handler == null)
            {
                throw new NotSupportedException("No stand-in answers the Java call " + call.ClassName + "." + call.MethodName + call.Signature);
            }

            return handler(call);
        }
    }

    public struct JValue
    {
        internal readonly long Value;

        public JValue(bool value)
        {
            Value = value ? 1 : 0;
        }

        public JValue(int value)
        {
            Value = value;
        }

        public JValue(IntPtr value)
        {
            Value = (long)value;
        }

        public JValue(IJavaObject value)
        {
            Value = (long)JniHandles.HandleOf(value);
        }
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
            {
                // Any class name gets a handle here on first use, while the JNI lookup in
                // Mono.Android throws when the class does not exist.
                cachedJniClassHandle = JniHandles.ClassHandle(classname);
            }

            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            // Never fails here. A method that nothing answers shows up only when it is called, as
            // the NotSupportedException from JniDispatcher.Dispatch, whereas Mono.Android throws
            // NoSuchMethodError at lookup.
            return JniHandles.MethodHandle(kls, name, signature, false);
        }

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature)
        {
            return JniHandles.MethodHandle(kls, name, signature, true);
        }

        public static IntPtr NewString(string text)
        {
            return text == null ? IntPtr.Zero : JniHandles.Add(text);
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = JniHandles.Get(value) as string;
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                DeleteLocalRef(value);
            }

            return text;
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
            // Only handles of strings are dropped; those of peers, classes and method ids stay in
            // the table, while JNI deletes any local reference passed to it.
            if (JniHandles.Get(jobject) is string)
            {
                JniHandles.Remove(jobject);
            }
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return JniHandles.HandleOf(value);
        }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
        {
            // Both overloads ignore their arguments and only add an empty placeholder to the
            // table; in Mono.Android this step creates the Java instance, whose constructor here
            // runs only as the call dispatched by FinishCreateInstance.
            return JniHandles.Add(new object());
        }

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
        {
            return JniHandles.Add(new object());
        }

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters)
        {
            var target = JniHandles.Get(instance) as Java.Lang.Object;
            Invoke(JniHandles.JavaName(target?.GetType()), "<init>", jniCtorSignature, false, target, constructorParameters);
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
        {
            Invoke(instance, constructorId, constructorParameters);
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod)
        {
            return Invoke(jobject, jmethod, null);
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return Invoke(jobject, jmethod, parms);
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod)
        {
            return Invoke(jobject, jmethod, null);
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
            return Invoke(jobject, jmethod, parms);
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
            Invoke(jobject, jmethod, null);
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod)
        {
            Invoke(jobject, jmethod, null);
        }

        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
            Invoke(IntPtr.Zero, jmethod, parms);
        }

        private static IntPtr Invoke(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var method = (JniHandles.JniMethod)JniHandles.Get(jmethod);
            var target = JniHandles.Get(jobject) as Java.Lang.Object;
            return Invoke(method.ClassName, method.Name, method.Signature, method.IsStatic, target, parms);
        }

        private static IntPtr Invoke(string className, string name, string signature, bool isStatic, Java.Lang.Object target, JValue* parms)
        {
            var kinds = ParameterKinds(signature);
            var arguments = new object[kinds.Count];
            for (var i = 0; i < arguments.Length; i++)
            {
                var value = parms[i].Value;
                arguments[i] = kinds[i] switch
                {
                    'Z' => value != 0,
                    'I' => (int)value,
                    'J' => value,
                    _ => JniHandles.Get((IntPtr)value)
                };
            }

            var result = JniDispatcher.Dispatch(new JniCall
            {
                ClassName = className,
                MethodName = name,
                Signature = signature,
                IsStatic = isStatic,
                Target = target,
                Arguments = arguments
            });
            // Only strings and peers come back as handles; a boxed primitive or any other result
            // gives IntPtr.Zero.
            return result switch
            {
                null => IntPtr.Zero,
                string text => NewString(text),
                IJavaObject peer => JniHandles.HandleOf(peer),
                _ => IntPtr.Zero
            };
        }

        // One letter per parameter of a JNI signature: the primitive code, or 'L' for a reference (objects and arrays).
        private static List<char> ParameterKinds(string signature)
        {
            var kinds = new List<char>();
            var i = 1;
            while (i < signature.Length && signature[i] != ')')
            {
                var isArray = false;
                while (signature[i] == '[')
                {
                    isArray = true;
                    i++;
                }

                var code = signature[i];
                i = code == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                kinds.Add(isArray ? 'L' : code);
            }

            return kinds;
        }
    }

    // The table that stands in for the JVM's references: handle -> string, class, method id or managed peer.
    internal static class JniHandles
    {
        internal sealed class JniClass
        {
            public string Name;
        }

        internal sealed class JniMethod
        {
            public string ClassName;
            public string Name;
            public string Signature;
            public bool IsStatic;
        }

        private static readonly Dictionary<IntPtr, object> _table = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<string, IntPtr> _named = new Dictionary<string, IntPtr>();
        private static long _next = 0x10000;

        internal static IntPtr Add(object value)
        {
            lock (_table)
            {
                var handle = (IntPtr)(_next++);
                _table[handle] = value;
                return handle;
            }
        }

        internal static object Get(IntPtr handle)
        {
            lock (_table)
            {
                return _table.TryGetValue(handle, out var value) ? value : null;
            }
        }

        internal static void Bind(IntPtr handle, object value)
        {
            lock (_table)
            {
                _table[handle] = value;
            }
        }

        internal static void Remove(IntPtr handle)
        {
            lock (_table)
            {
                _table.Remove(handle);
            }
        }

        internal static IntPtr HandleOf(IJavaObject value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }

            if (value.Handle != IntPtr.Zero)
            {
                return value.Handle;
            }

            return value is Java.Lang.Object peer ? peer.EnsureHandle() : Add(value);
        }

        internal static IntPtr ClassHandle(string className)
        {
            return Named("class:" + className, () => new JniClass { Name = className });
        }

        internal static IntPtr MethodHandle(IntPtr kls, string name, string signature, bool isStatic)
        {
            var className = (Get(kls) as JniClass)?.Name;
            return Named((isStatic ? "static:" : "method:") + className + "." + name + signature,
                () => new JniMethod { ClassName = className, Name = name, Signature = signature, IsStatic = isStatic });
        }

        // The Java name of a managed type: its own or its nearest base's [Register] name.
        internal static string JavaName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var register = t.GetCustomAttribute<RegisterAttribute>(false);
                if (register != null)
                {
                    return register.Name;
                }
            }

            return type?.FullName;
        }

        private static IntPtr Named(string key, Func<object> create)
        {
            lock (_table)
            {
                if (!_named.TryGetValue(key, out var handle))
                {
                    handle = Add(create());
                    _named[key] = handle;
                }

                return handle;
            }
        }
    }
}
