// Stand-in for DOTween's update loop: advances every live tween once a host frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    static class TweenManager
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static TweenManager()
        {
            Host.Ticked += Update;
            Host.Cleared += tweens.Clear;
        }

        internal static void Add(Tweener t) => tweens.Add(t);

        internal static void Remove(Tweener t) => tweens.Remove(t);

        static void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target == null) t.Kill(); // its object was destroyed
                else t.Update(Time.deltaTime);
            }
        }

        // Errors inside callbacks are logged and passed over, as DOTween's safe mode does.
        internal static void Call(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Debug.LogWarning(e); }
        }
    }
}
