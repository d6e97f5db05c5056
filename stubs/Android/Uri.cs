// Stand-in for Android's Uri: parse keeps the text.
namespace JavaSide
{
    class Uri : JavaObject
    {
        string text;

        internal override object Call(string method, object[] args)
        {
            if (method == "parse") return new Uri { text = (string)args[0] };
            return base.Call(method, args);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
