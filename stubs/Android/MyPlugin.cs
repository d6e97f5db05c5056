// Stand-in for the alert-dialog plugin's Java side: the dialog stays shown until a button is tapped, then the callback gets the button's code.
using UnityEngine;

namespace JavaSide
{
    public class MyPlugin : JavaObject
    {
        static readonly MyPlugin instance = new MyPlugin();
        static AndroidJavaProxy callback;

        // The dialog shown: title, message, then the button labels; null when none is shown.
        public static string[] Dialog { get; private set; }

        static MyPlugin()
        {
            Host.Cleared += () =>
            {
                Dialog = null;
                callback = null;
            };
        }

        // Taps button n (0 = the first label). As Android's dialog does, the callback gets -1, -2, -3
        // for the first (positive), second (negative) and third (neutral) button.
        public static void Tap(int n)
        {
            AndroidJavaProxy tapped = callback;
            if (tapped == null) throw new System.InvalidOperationException("no alert is shown");
            Host.Log("alert: tapped " + Dialog[2 + n]);
            Dialog = null;
            callback = null;
            Later(tapped, "onButtonTapped", -1 - n);
        }

        internal override void Set(string field, object value)
        {
            if (field != "mainActivity") base.Set(field, value);
        }

        internal override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "getInstance":
                    return instance;
                case "showAlertView":
                    Dialog = (string[])args[0];
                    callback = (AndroidJavaProxy)args[1];
                    Host.Log("alert: " + string.Join(" | ", Dialog));
                    return null;
            }
            return base.Call(method, args);
        }
    }
}
