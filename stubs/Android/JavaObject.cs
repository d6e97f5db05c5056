// Stand-in for the Java side of the Android bridge: each Java class, by its simple name, is a small object answering calls by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JavaSide
{
    public abstract class JavaObject
    {
        static readonly Dictionary<string, Func<JavaObject>> classes = new Dictionary<string, Func<JavaObject>>
        {
            { "UnityPlayer", () => new UnityPlayer() },
            { "AdsManager", () => new AdsManager() },
            { "MyPlugin", () => new MyPlugin() },
            { "Intent", () => new Intent() },
            { "Uri", () => new Uri() },
        };

        internal static JavaObject New(string className)
        {
            string name = className.Substring(className.LastIndexOfAny(new[] { '.', '$' }) + 1);
            Func<JavaObject> make;
            if (!classes.TryGetValue(name, out make)) throw new InvalidOperationException("no Java-side stand-in for " + className);
            return make();
        }

        // Runs a proxy callback on the host's frame loop.
        internal static void Later(AndroidJavaProxy proxy, string method, params object[] args)
        {
            Host.Post(() => proxy.Invoke(method, args));
        }

        internal virtual object Call(string method, object[] args)
        {
            throw new MissingMethodException(GetType().Name, method);
        }

        internal virtual object Get(string field)
        {
            throw new MissingFieldException(GetType().Name, field);
        }

        internal virtual void Set(string field, object value)
        {
            throw new MissingFieldException(GetType().Name, field);
        }
    }
}
