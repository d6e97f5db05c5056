// Stand-in for DragonBones' Armature and Slot: slots are made on demand by name and only keep their display index.
using System.Collections.Generic;

namespace DragonBones
{
    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot GetSlot(string name) => slots.TryGetValue(name, out Slot slot) ? slot : slots[name] = new Slot();
    }

    public class Slot
    {
        public int displayIndex;
    }
}
