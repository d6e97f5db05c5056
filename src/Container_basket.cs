/*
 * Basket variant of the base Container. An accepted object hangs from the top of the collider,
 * with its top edge lined up with the rim. It is always given VisibleInsideMask, so only the part
 * inside a sprite mask is shown. Type, width, capacity and same-container checks match the base
 * class.
 */
using DG.Tweening;
using UnityEngine;

public class Container_basket : Container
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        print(orderContrl + "要进入" + name + "这个容器"+NowCount);

        if (orderContrl == null || MyselfOrder == null)
        {
            Debug.LogError("出现未知重大问题" + name + orderContrl + MyselfOrder);
        }
        StepWithCount();

        //这里是判断玩家添加的物体的类型和宽度有没有超过了容器
        //除了食物 东西都能放进容器里  食物只能放小碗或者锅之类  
        //食物大于容器放不下  小于可以放下
        if (IsAllowType(orderContrl._type))
        {
            if (Lose_sight_of_Width || orderContrl.Width() < MyselfOrder.Width())
            {
                if (LastParent != transform)
                {
                    // The evicted object gets its mask interaction set back to None, so it is
                    // drawn in full again.
                    if (ChildOrder != null && NowCount + 1 > MaxCount)
                    {
                        ChildOrder.Sr.maskInteraction = SpriteMaskInteraction.None;
                        ChildOrder.SetVessels(true);
                    }
                    ChildOrder = orderContrl;

                    // Objects accepted by a basket are expected to have an Sr.
                    ChildOrder.Sr.maskInteraction =SpriteMaskInteraction.VisibleInsideMask;
               
                    orderContrl.SetParent(transform);
                    StepWithCount();
                    orderContrl.SetLastParent(transform);
                    //之后获得这个物体到父亲的底部的距离
                    Vector2 Top = collider2d.bounds.max;
                    // Example: rim at y 3, height 1, and a pivot at the box centre give y = 3 -
                    // 0.5 = 2.5, which puts the object's top edge at the rim.
                    Vector3 FallPostion = new Vector3(orderContrl.position.x
                    , Top.y - orderContrl.Height() / 2+( orderContrl.position.y- orderContrl.box.bounds.center.y),transform.position.z);
                    orderContrl.Falled(FallPostion, transform,FallEase);
                    ComeInEvents.Invoke();
                    return;
                }
            }
        }
      
        // Reject path for objects that fail the type, width or same-container checks.
        orderContrl.SetLastParent(transform);
        orderContrl.SetVessels(true);
    }

    public override void ComeOut()
    {
        base.ComeOut();
    }
}
