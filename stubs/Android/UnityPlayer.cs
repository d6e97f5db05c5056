// Stand-in for the player class's Java side: its currentActivity, whose startActivity records and prints the intent instead of opening it.
using System.Collections.Generic;
using UnityEngine;

namespace JavaSide
{
    public class UnityPlayer : JavaObject
    {
        public static readonly List<Intent> Intents = new List<Intent>();
        static readonly Activity currentActivity = new Activity();

        static UnityPlayer()
        {
            Host.Cleared += () => Intents.Clear();
        }

        internal override object Get(string field)
        {
            return field == "currentActivity" ? currentActivity : base.Get(field);
        }

        class Activity : JavaObject
        {
            internal override object Call(string method, object[] args)
            {
                if (method != "startActivity") return base.Call(method, args);
                Intents.Add((Intent)args[0]);
                Host.Log("startActivity " + args[0]);
                return null;
            }
        }
    }
}
