// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): a Java class name is the full name
// of a C# replacement in stubs/Engine/Android (namespace = Java package). Static and instance fields,
// properties and methods are reached by their Java names; an unknown class or member is an error.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
        protected Type type;
        internal object instance;

        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args)
        {
            type = Lookup(className);
            args = Unwrap(args);
            var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + ".<init> with " + args.Length + " arguments");
            instance = Invoke(ctor, null, args);
        }
        internal AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }

        protected static Type Lookup(string className)
        {
            return typeof(AndroidJavaObject).Assembly.GetType(className)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
        static object[] Unwrap(object[] args) { return (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray(); }
        static object Invoke(MethodBase m, object target, object[] args)
        {
            try { return m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
        static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T same) return same;
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            return (T)Convert.ChangeType(value, typeof(T));
        }

        protected object CallOn(BindingFlags scope, string method, object[] args)
        {
            args = Unwrap(args);
            // A method is picked by name and argument count alone, the first one found, whereas
            // Unity's bridge matches the Java signature built from the arguments' types.
            var m = type.GetMethods(Any | scope).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + type.FullName + "." + method);
            return Invoke(m, scope == BindingFlags.Static ? null : instance, args);
        }
        protected object GetOn(BindingFlags scope, string field)
        {
            var f = type.GetField(field, Any | scope);
            if (f != null) return f.GetValue(instance);
            var p = type.GetProperty(field, Any | scope) ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + type.FullName + "." + field);
            return p.GetValue(instance);
        }
        protected void SetOn(BindingFlags scope, string field, object value)
        {
            var f = type.GetField(field, Any | scope);
            if (f != null) { f.SetValue(instance, value); return; }
            var p = type.GetProperty(field, Any | scope) ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + type.FullName + "." + field);
            p.SetValue(instance, value);
        }

        public void Call(string method, params object[] args) { CallOn(BindingFlags.Instance, method, args); }
        public T Call<T>(string method, params object[] args) { return Wrap<T>(CallOn(BindingFlags.Instance, method, args)); }
        public T Get<T>(string field) { return Wrap<T>(GetOn(BindingFlags.Instance, field)); }
        public void Set<T>(string field, T value) { SetOn(BindingFlags.Instance, field, value); }
        public void CallStatic(string method, params object[] args) { CallOn(BindingFlags.Static, method, args); }
        public T CallStatic<T>(string method, params object[] args) { return Wrap<T>(CallOn(BindingFlags.Static, method, args)); }
        public T GetStatic<T>(string field) { return Wrap<T>(GetOn(BindingFlags.Static, field)); }
        public void SetStatic<T>(string field, T value) { SetOn(BindingFlags.Static, field, value); }
        /// <summary>
        /// Does nothing here; in Unity, Dispose releases the reference held to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = Lookup(className); }
    }
}
