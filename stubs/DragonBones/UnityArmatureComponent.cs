// Stand-in for DragonBones' UnityArmatureComponent: runs its animation on Update and raises COMPLETE listeners.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string COMPLETE = "complete";
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;
        Armature _armature;
        readonly Dictionary<string, ListenerDelegate<EventObject>> listeners = new Dictionary<string, ListenerDelegate<EventObject>>();

        public Animation animation => _animation ??= new Animation();

        public Armature armature => _armature ??= new Armature();

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            listeners.TryGetValue(type, out ListenerDelegate<EventObject> all);
            listeners[type] = all + listener;
        }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener) => AddDBEventListener(type, listener);

        void Update()
        {
            if (animation.Advance(Time.deltaTime) && listeners.TryGetValue(EventObject.COMPLETE, out ListenerDelegate<EventObject> complete))
                complete(EventObject.COMPLETE, new EventObject());
        }
    }
}
