/*
 * Desk container that accepts objects by where they are released instead of dropping them. An
 * object is considered only when one of its bottom corners lies inside the desk's bounds. It must
 * then pass the same type, width and same-parent checks as the base class. An accepted object is
 * reparented without any tween, and its z depth is set from its lowest point.
 */
using UnityEngine;

public class Container_Desk : Container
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
        print(orderContrl + "要进入" + name + "这个容器" + NowCount);

        if (orderContrl == null || MyselfOrder == null)
        {
            Debug.LogError("出现未知重大问题" + name + orderContrl + MyselfOrder);
        }
        StepWithCount();
        //这里是判断玩家添加的物体的类型和宽度有没有超过了容器
        //除了食物 东西都能放进容器里  食物只能放小碗或者锅之类  
        //食物大于容器放不下  小于可以放下
       
        if (MyselfOrder.bounds().Contains(orderContrl.GetBoundsRightBottomPoint(orderContrl.box.bounds,transform))
            || MyselfOrder.bounds().Contains(new Vector3(orderContrl.box.bounds.min.x,orderContrl.box.bounds.min.y,MyselfOrder.bounds().center.z)))
        {
            // Reached only when a bottom corner is inside the desk bounds; the bottom-left corner
            // is tested at the desk's centre z, so differences in depth do not fail Contains.
            if (IsAllowType(orderContrl._type))
            {
                if (Lose_sight_of_Width || orderContrl.Width() < MyselfOrder.Width())
                {
                    if (LastParent != transform)
                    {
                        if (ChildOrder != null && NowCount + 1 > MaxCount)
                        {
                            ChildOrder.SetVessels(true);

                        }
                        ChildOrder = orderContrl;
                      
                        orderContrl.SetParent(transform);
                        orderContrl.SetLastParent(transform);
                        StepWithCount();
                        Vector3 pos = orderContrl.position;

                        // Lower objects get a smaller z. Example: a bottom at y -4 gives z = -1 +
                        // (-4/20) = -1.2, and a bottom at y 2 gives z = -0.9.
                        pos.z = -1+orderContrl.bounds().min.y/20;
                        orderContrl.position = pos;
                        ComeInEvents.Invoke();
                        return;
                    }
                }
            }
        }
        else
        {
            // Objects not over the desk are rejected immediately.
            orderContrl.SetLastParent(transform);
            orderContrl.SetVessels(true);
            return;
        }
          // Reject path for objects that fail the type, width or same-container checks.
          orderContrl.SetLastParent(transform);
        orderContrl.SetVessels(true);
    }



}
