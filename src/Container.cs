/*
 * Base component for drop targets. An object released over it calls ComeIn, which checks the
 * object's type against an allowed list and its width against the container's own width. An
 * accepted object is reparented, its rotation is zeroed, and it is tweened down to rest on the
 * container's collider; a rejected one gets SetLastParent and SetVessels(true) instead. NowCount
 * mirrors the transform's child count and is refreshed after each reparenting, so capacity checks
 * see the current children. When capacity would be exceeded, the previous ChildOrder is pushed out
 * before the new object replaces it. Subclasses override ComeIn with their own placement rules.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Container : MonoBehaviour
{
    public int MaxCount=1;
    protected int NowCount;

    [Header("上限是无穷的")]
    [SerializeField]
    protected bool IsInfinite;

    protected Collider2D collider2d;

    [Header("允许进来的类型")]
    [SerializeField]
    protected List<ObjType> ComeIntypes = new List<ObjType>() { 
    ObjType.food,ObjType.human,ObjType.other,ObjType.clothes,
    };
    protected ParticleSystem particle;
    protected OrderContrl MyselfOrder;
    protected OrderContrl ChildOrder;

    [Header("容器忽略将要进入容器物体的宽度")]
    public bool Lose_sight_of_Width;

    [Header("东西进容器后的回调")]
    public UnityEvent ComeInEvents;
    [Header("东西出容器后的回调")]
    public UnityEvent ComeOutEvents;
    [Header("在当前容器落下时的缓动函数")]
    public DG.Tweening.Ease FallEase =DG.Tweening.Ease.OutBounce;

    [Header("启用遮罩")]
    [SerializeField]
    private bool UseMask;


    [Header("遮罩类型")]
    [SerializeField]
    private SpriteMaskInteraction maskInteraction;
    [SerializeField]
    private bool Up = false;

    void Awake()
    {
        MyselfOrder = GetComponent<OrderContrl>();
        // Counts children already placed in the scene, so pre-filled containers start with the
        // right count.
        NowCount = transform.childCount;
        if (IsInfinite)
        {
            // With int.MaxValue the NowCount + 1 > MaxCount eviction check can never pass.
            MaxCount = int.MaxValue;
        }
        collider2d = GetComponent<Collider2D>();
        // Expects a scene object named eat with a ParticleSystem; subclasses reuse this reference
        // for their effects.
        particle = GameObject.Find("eat").GetComponent<ParticleSystem>();

        // Makes sure the Invoke calls below have an event even when none was assigned in the
        // inspector.
        if (ComeInEvents==null)
        {
            ComeInEvents =new UnityEvent();
        }
        if (ComeOutEvents==null)
        {
            ComeOutEvents=new UnityEvent();
        }
    }

    /// <summary>
    /// 做一些东西进容器后的回调、
    /// </summary>
    /// <param name="LastParent"></param>
    /// <param name="orderContrl"></param>
    public virtual void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        print(orderContrl + "要进入"+name+"这个容器"+NowCount);

        if (orderContrl==null ||MyselfOrder==null)
        {
            Debug.LogError("出现未知重大问题"+name+orderContrl+MyselfOrder);
            return;
        }
        StepWithCount();
        //这里是判断玩家添加的物体的类型和宽度有没有超过了容器
        //除了食物 东西都能放进容器里  食物只能放小碗或者锅之类  
        //食物大于容器放不下  小于可以放下
        if (IsAllowType(orderContrl._type))
        {
            // The width test is strict: an object exactly as wide as the container is rejected
            // unless Lose_sight_of_Width is set.
            if (Lose_sight_of_Width || orderContrl.Width() < MyselfOrder.Width())
            {
                // Dropping an object back into the container it came from skips placement and
                // falls through to the reject path at the end.
                if (LastParent != transform)
                {
                    orderContrl.transform.eulerAngles = new Vector3();
                      // Example: with MaxCount 1 and one child already present, 1 + 1 > 1, so the
                      // old child gets its mask cleared and SetVessels(true) before it is
                      // replaced.
                      if (ChildOrder != null && NowCount + 1 > MaxCount)
                    {
                        ChildOrder.Sr.maskInteraction = SpriteMaskInteraction.None;
                        ChildOrder.SetVessels(true);
                    }
                    ChildOrder = orderContrl;

                    if (ChildOrder.Sr!=null)
                    {
                        ChildOrder.Sr.maskInteraction = maskInteraction;
                    }


                    orderContrl.SetParent(transform);
                    // Recounted after reparenting so NowCount includes the new child.
                    StepWithCount();
                      orderContrl.SetLastParent(transform);
                    print("已经进入到这里了");
                    //之后获得这个物体到父亲的底部的距离
                    Vector2 Postion = collider2d.bounds.min;

                    if (Up)
                    {
                        Postion=collider2d.bounds.max;
                    }

                    // Rest height is the collider bottom (or top when Up is set), plus half the
                    // object's height, plus the offset from its box centre to its pivot, so the
                    // box rather than the pivot sits on the surface. Example: bottom -2, height 1,
                    // pivot 0.3 above box centre gives y = -2 + 0.5 + 0.3 = -1.2.
                    Vector3 FallPostion = new Vector3(orderContrl.position.x ,
                     Postion.y + orderContrl.Height() / 2+( orderContrl.position.y- orderContrl.box.bounds.center.y),transform.position.z);
                     print("输出一下"+FallPostion+"min"+ Postion);
                    orderContrl.Falled(FallPostion, transform,FallEase);
                    ComeInEvents.Invoke();
                    return;
                }
            }
        }


              orderContrl.SetLastParent(transform);
              orderContrl.SetVessels(true);
    }

    public virtual void ComeOut()
    {
        ComeOutEvents.Invoke();
        StepWithCount();
    }

    protected  void StepWithCount()
    {
        NowCount = transform.childCount;
    }


    //子物体东西对应的类型是否被允许放入子容器
    protected bool IsAllowType(ObjType type)
    {
        
        // Linear scan that returns true on the first match; an empty ComeIntypes list rejects
        // every type.
        for (int i=0;i<ComeIntypes.Count;i++)
        {
            if (type==ComeIntypes[i])
            {
                return true;
            }       
        }
        return false;
    }

    public virtual void Init()
    {

    }

    /// <summary>
    /// Both stain methods act on the most recently accepted ChildOrder.
    /// </summary>
    public  void Stain()
    {
            ChildOrder.Stain();
    }
    public void ClearStain()
    {
        ChildOrder.WashStain_time = -1;
        // Hides the stain by tinting the wuzi child's sprite to Color.clear rather than disabling
        // the child.
        Transform stain = ChildOrder.transform.Find("wuzi");
        if (stain!=null)
        {
            stain.GetComponent<SpriteRenderer>().color = Color.clear;
        }
    }

}
