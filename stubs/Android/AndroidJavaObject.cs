// Stand-in for Unity's AndroidJavaObject: calls go by method name to a Java-side stand-in (JavaSide.JavaObject).
using System;
using JavaSide;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly JavaObject java;

        /// <summary>
        /// The constructor arguments are dropped here, whereas Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) : this(JavaObject.New(className)) { }

        internal AndroidJavaObject(JavaObject java)
        {
            this.java = java;
        }

        public void Call(string methodName, params object[] args)
        {
            java.Call(methodName, ToJava(args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return FromJava<T>(java.Call(methodName, ToJava(args)));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return FromJava<T>(java.Get(fieldName));
        }

        public void SetStatic<T>(string fieldName, T val)
        {
            java.Set(fieldName, ToJava(new object[] { val })[0]);
        }

        /// <summary>
        /// Disposing does nothing here, whereas Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }

        static object[] ToJava(object[] args)
        {
            object[] java = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                java[i] = args[i] is AndroidJavaObject o ? o.java : args[i];
            }
            return java;
        }

        static T FromJava<T>(object value)
        {
            if (value is JavaObject o) return (T)(object)new AndroidJavaObject(o);
            return value == null ? default(T) : (T)value;
        }
    }
}
