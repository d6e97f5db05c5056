// Stand-in for Unity's AndroidJavaProxy: Java-side stand-ins call its methods by name, private ones too, as Unity does.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        // Called by the Java side on the host's frame loop.
        internal void Invoke(string methodName, params object[] args)
        {
            MethodInfo method = Host.Method(GetType(), methodName);
            if (method == null) throw new MissingMethodException(GetType().Name, methodName);
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
