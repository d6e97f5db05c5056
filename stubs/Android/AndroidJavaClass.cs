// Stand-in for Unity's AndroidJavaClass: the static side of a Java-side stand-in, found by the class's simple name.
using JavaSide;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaObject.New(className)) { }
    }
}
