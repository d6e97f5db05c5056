/*
 * A container machine that processes one food item at a time. ComeIn accepts an item only if its
 * type is allowed, it is narrower than the machine (unless Lose_sight_of_Width is set), it did not
 * come from this machine and capacity allows, then drops it onto the collider floor. Made plays
 * the DragonBones animations, slides the item to x = -5 and swaps its sprite for the OverSprites
 * entry at the same index, then slides it back to -1. Items without a match go to -3 while tf
 * squashes and recovers. IsMade blocks repeat runs until a callback or Update clears it.
 */
using System.Collections.Generic;
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class Processmachine : Container
{
    [SerializeField]
    private List<Sprite> StartSprites;

    [SerializeField]
    private List<Sprite> OverSprites;

    [SerializeField]
    private Vector3[] Paths;

    [SerializeField]
    [Header("加工机器")]
    private Transform Processmachine_Tf;

    public UnityArmatureComponent _UnityArmatureComponent;

    public UnityArmatureComponent _UnityArmatureComponent_2;

    /// <summary>
    /// Display index 0 to 10 selects a food picture in the "wupin" slot, and 11 is the value every
    /// reset returns to.
    /// </summary>
    private Slot slot;

    public Transform tf;

    private bool IsMade;

    private AudioSource Source;

    protected void Start()
    {
        slot = _UnityArmatureComponent.armature.GetSlot("wupin");
        slot.displayIndex = 11;
        Source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Linear search returning -1 when nothing matches; the index is reused in OverSprites, so both
    /// lists must be aligned.
    /// </summary>
    private int StartSpriteIndex(SpriteRenderer Sr)
    {
        for (int i = 0; i < StartSprites.Count; i++)
        {
            if (Sr.sprite == StartSprites[i])
            {
                return i;
            }
        }
        return -1;
    }

    private void Update()
    {
        // If the machine loses all children while the flag is set, the flag is cleared so Made can
        // run again.
        if (transform.childCount == 0 && IsMade)
        {
            IsMade = false;
        }
    }

    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        StepWithCount();
        print(orderContrl + "要进入" + name + "这个容器");
        if (orderContrl == null || MyselfOrder == null)
        {
            Debug.LogError("出现未知重大问题" + name + orderContrl + MyselfOrder);
        }
        // Capacity check: with MaxCount 1 and NowCount 0, one item fits and a second is sent down
        // the else branch.
        if (IsAllowType(orderContrl._type) && (Lose_sight_of_Width || orderContrl.Width() < MyselfOrder.Width()) && LastParent != transform && NowCount + 1 <= MaxCount)
        {
            ChildOrder = orderContrl;
            orderContrl.SetParent(transform);
            StepWithCount();
            orderContrl.SetLastParent(transform);
            Vector2 floor = collider2d.bounds.min;
            // Floor y plus half the item's height plus the gap between its pivot and its collider
            // centre rests the collider's bottom on the floor: floor -3, height 2 and pivot 0.2
            // above the centre give y = -1.8.
            Vector3 position = new Vector3(orderContrl.transform.position.x, floor.y + orderContrl.Height() / 2f + (orderContrl.transform.position.y - orderContrl.box.bounds.center.y), transform.position.z);
            orderContrl.Falled(position, transform, Ease.OutBounce);
        }
        else
        {
            // A rejected item still records this machine as its last parent before
            // SetVessels(true) is called.
            orderContrl.SetLastParent(transform);
            orderContrl.SetVessels(true);
        }
    }

    public void Made()
    {
        if (ChildOrder != null && !IsMade)
        {
            MyFlurry.LogEvent("风车合成");
            IsMade = true;
            Source.Play();
            // Compares against food0 to food10; each non-matching pass first sets index 11 and
            // plays "dj_niunai". So "food3" ends on index 3 with "dj", and any other name ends on
            // 11 with "dj_niunai".
            for (int i = 0; i < 11; i++)
            {
                if (ChildOrder.name == "food" + i)
                {
                    print(slot);
                    slot.displayIndex = i;
                    _UnityArmatureComponent.animation.Play("dj", -1).playTimes = 1;
                    break;
                }
                slot.displayIndex = 11;
                _UnityArmatureComponent.animation.Play("dj_niunai", -1).playTimes = 1;
            }
            // The item's collider stays off during the trip and is re-enabled in whichever
            // completion callback runs.
            ChildOrder.box.enabled = false;
            _UnityArmatureComponent_2.animation.Play("dj", -1).playTimes = 1;
            ChildOrder.transform.DOMoveX(-5f, 2f, false).OnComplete(delegate()
            {
                int index = StartSpriteIndex(ChildOrder.Sr);
                if (index >= 0)
                {
                    ChildOrder.Sr.sprite = OverSprites[index];
                    ChildOrder.FitBox();
                    ChildOrder.transform.DOMoveX(-1f, 2f, false).OnComplete(delegate()
                    {
                        ChildOrder.box.enabled = true;
                        ChildOrder.SetVessels(true);
                        ChildOrder = null;
                        IsMade = false;
                        slot.displayIndex = 11;
                    });
                }
                else
                {
                    // After a 1.5 s delay tf collapses to zero height over 0.5 s, and it is
                    // restored to scale 1 when the item reaches x = -3.
                    tf.DOScale(new Vector3(1f, 0f, 1f), 0.5f).SetDelay(1.5f);
                    ChildOrder.transform.DOMoveX(-3f, 2f, false).OnComplete(delegate()
                    {
                        ChildOrder.SetVessels(true);
                        ChildOrder.box.enabled = true;
                        tf.DOScale(1f, 0.5f);
                        IsMade = false;
                        ChildOrder = null;
                        slot.displayIndex = 11;
                    });
                }
            });
        }
    }

    public override void ComeOut()
    {
        // The held item is dropped before the base container logic runs.
        ChildOrder = null;
        base.ComeOut();
    }
}
