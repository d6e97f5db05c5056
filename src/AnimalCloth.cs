/*
 * Dresses an animal's armature with dropped clothing items. Start turns skinDics into a
 * name-to-display-index lookup and caches the armature and the "pos" child. ChangeSkin switches a
 * slot's display, keeps one worn OrderContrl per slot hidden at pos, and releases the item it
 * replaces.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using System;
using Transform = UnityEngine.Transform;

/// <summary>
/// 挂在动物龙骨组件上的
/// </summary>
public class AnimalCloth : MonoBehaviour
{
    [Serializable]
    public struct SkinDic
    {
        public string SkinName;
        public int SkinIndex;
        public SkinDic(string SkinName,int SkinIndex)
        {
            this.SkinName = SkinName;
            this.SkinIndex = SkinIndex;
        }
    }
    [SerializeField]
    private List<SkinDic> skinDics = new List<SkinDic>();

    /// <summary>
    /// Filled in Start. A repeated SkinName makes Add throw before UAC and Pos are set.
    /// </summary>
    private Dictionary<string, int> SkinKey = new Dictionary<string, int>();

    private Dictionary<string,OrderContrl> WornItems = new Dictionary<string,OrderContrl>();

    private UnityArmatureComponent UAC;

    public OrderContrl MyOrder;

    private Transform Pos;

    public GameObject Prefab;
    public Sprite sprite;
    private int probability=5;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < skinDics.Count; i++)
        {
            SkinDic item = skinDics[i];
            SkinKey.Add(item.SkinName, item.SkinIndex);
        }
        UAC = GetComponent<UnityArmatureComponent>();
        Pos = transform.Find("pos");
    }
    public bool ChangeSkin(string SkinName,string SlotName,OrderContrl order)
    {
        if (SkinKey.ContainsKey(SkinName))
        {
            int index = SkinKey[SkinName];
            UAC.armature.GetSlot(SlotName).displayIndex = index;
            // A replaced item is reactivated and given SetVessels(true) before the slot entry is
            // pointed at the new one.
            if (!WornItems.ContainsKey(SlotName))
            {
                WornItems.Add(SlotName, order);
            }
            else
            {
                WornItems[SlotName].SetActive(true);
                WornItems[SlotName].SetVessels(true);
                WornItems[SlotName] = order;
            }
            order.SetParent(transform);
            order.position = Pos.position;
            // The item stays as a hidden child at Pos, while the armature slot shows the skin.
            order.SetActive(false);
            return true;
        }
        return false;
    }

    public void DoShit()
    {
        // Integer Range excludes the top, so with probability 5 the draw is 0 to 4 and a spawn
        // happens one time in five.
        int ran = UnityEngine.Random.Range(0, probability);
        if (ran==0)
        {
            var shit= GameObject.Instantiate(Prefab, Pos.position, transform.root.rotation, transform.root).GetComponent<OrderContrl>();
            shit.Sr.sprite = sprite;
            shit.FitBox();
            shit.SetVessels(true);
        }
    }
}
