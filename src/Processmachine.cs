using System.Collections.Generic;
using DG.Tweening;
using DragonBones;
using UnityEngine;

/// <summary>
/// Holds one item and processes it on Made, swapping StartSprites[i] for OverSprites[i]. Both lists
/// must stay index-aligned.
/// </summary>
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

    private Slot slot;

    public Transform tf;

    private bool IsMade;

    private AudioSource Source;

    protected void Start()
    {
        // Display index 11 is the value restored after every run and used whenever the item's name
        // matches no food0 to food10.
        this.slot = this._UnityArmatureComponent.armature.GetSlot("wupin");
        this.slot.displayIndex = 11;
        this.Source = base.GetComponent<AudioSource>();
    }

    private int Process(SpriteRenderer Sr)
    {
        for (int i = 0; i < this.StartSprites.Count; i++)
        {
            if (Sr.sprite == this.StartSprites[i])
            {
                return i;
            }
        }
        return -1;
    }

    private void Update()
    {
        // Clears IsMade once the machine holds no children, so an item removed mid-run doesn't
        // leave it locked.
        if (base.transform.childCount == 0 && this.IsMade)
        {
            this.IsMade = false;
        }
    }

    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        base.StepWithCount();
        print(string.Concat(new object[]
        {
            orderContrl,
            "要进入",
            base.name,
            "这个容器"
        }));
        if (orderContrl == null || this.MyselfOrder == null)
        {
            Debug.LogError("出现未知重大问题" + base.name + orderContrl + this.MyselfOrder);
        }
        // Accepts the item only if its type is allowed and it is narrower than this container
        // (unless width is ignored). It must also come from elsewhere and fit under MaxCount.
        if (this.IsAllowType(orderContrl._type) && (this.Lose_sight_of_Width || orderContrl.With() < this.MyselfOrder.With()) && LastParent != base.transform && this.NowCount + 1 <= this.MaxCount)
        {
            this.ChildOrder = orderContrl;
            orderContrl.SetParent(base.transform);
            base.StepWithCount();
            orderContrl.SetLastParent(base.transform);
            Vector2 vector = this.collider2d.bounds.min;
            // Rests the item's collider bottom on this collider's floor: floor y plus half its
            // height, plus the offset from its pivot to its box centre.
            Vector3 position = new Vector3(orderContrl.transform.position.x, vector.y + orderContrl.Higt() / 2f + (orderContrl.transform.position.y - orderContrl.box.bounds.center.y), base.transform.position.z);
            orderContrl.Falled(position, base.transform, Ease.OutBounce);
        }
        else
        {
            // A rejected item keeps this as its last parent and is made a free vessel again.
            orderContrl.SetLastParent(base.transform);
            orderContrl.SetVessels(true);
        }
    }

    public void Made()
    {
        if (this.ChildOrder != null && !this.IsMade)
        {
            MyFlurry.LogEvent("风车合成");
            this.IsMade = true;
            this.Source.Play();
            // Names food0 to food10 select their own slot display and the "dj" clip, and the loop
            // stops at the first match.
            for (int i = 0; i < 11; i++)
            {
                if (this.ChildOrder.name == "food" + i)
                {
                    print(this.slot);
                    this.slot.displayIndex = i;
                    this._UnityArmatureComponent.animation.Play("dj", -1).playTimes = 1;
                    break;
                }
                this.slot.displayIndex = 11;
                this._UnityArmatureComponent.animation.Play("dj_niunai", -1).playTimes = 1;
            }
            // The collider stays off while the item travels, so it can't be touched mid-process.
            this.ChildOrder.box.enabled = false;
            this._UnityArmatureComponent_2.animation.Play("dj", -1).playTimes = 1;
            this.ChildOrder.transform.DOMoveX(-5f, 2f, false).OnComplete(delegate()
            {
                // Sprites missing from StartSprites take the else branch. There tf flattens to
                // zero height after 1.5 s and the item stops at x = -3 instead of -1.
                int num = this.Process(this.ChildOrder.Sr);
                if (num >= 0)
                {
                    this.ChildOrder.Sr.sprite = this.OverSprites[num];
                    this.ChildOrder.FitBox();
                    this.ChildOrder.transform.DOMoveX(-1f, 2f, false).OnComplete(delegate()
                    {
                        this.ChildOrder.box.enabled = true;
                        this.ChildOrder.SetVessels(true);
                        // ChildOrder and IsMade are cleared only after the return move, so Made
                        // can't restart during a run.
                        this.ChildOrder = null;
                        this.IsMade = false;
                        this.slot.displayIndex = 11;
                    });
                }
                else
                {
                    this.tf.DOScale(new Vector3(1f, 0f, 1f), 0.5f).SetDelay(1.5f);
                    this.ChildOrder.transform.DOMoveX(-3f, 2f, false).OnComplete(delegate()
                    {
                        this.ChildOrder.SetVessels(true);
                        this.ChildOrder.box.enabled = true;
                        this.tf.DOScale(1f, 0.5f);
                        this.IsMade = false;
                        this.ChildOrder = null;
                        this.slot.displayIndex = 11;
                    });
                }
            });
        }
    }

    public override void ComeOut()
    {
        this.ChildOrder = null;
        base.ComeOut();
    }
}
