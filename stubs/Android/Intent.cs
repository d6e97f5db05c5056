// Stand-in for Android's Intent: keeps the action, data and package that are set on it.
namespace JavaSide
{
    public class Intent : JavaObject
    {
        public string Action { get; private set; }
        public string Data { get; private set; }
        public string Package { get; private set; }

        internal override object Get(string field)
        {
            return field == "ACTION_VIEW" ? "android.intent.action.VIEW" : base.Get(field);
        }

        internal override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "setAction": Action = (string)args[0]; return this;
                // Data keeps only the Uri's text here, whereas Android's Intent keeps the Uri
                // object itself.
                case "setData": Data = args[0].ToString(); return this;
                case "setPackage": Package = (string)args[0]; return this;
            }
            return base.Call(method, args);
        }

        public override string ToString()
        {
            return "Intent { act=" + Action + " dat=" + Data + " pkg=" + Package + " }";
        }
    }
}
