/*
 * Container that snaps accepted objects to a fixed spot with a quick tween. The spot is either the
 * collider's bottom point raised by half the object's height, or the container's own position when
 * UseCenterPoint is set. Objects can be filtered by a substring of their name and can optionally
 * be rotated to match the container. On Start, children already placed under it are run through
 * ComeIn. The remaining helpers act on the current ChildOrder's box and character.
 */
using DG.Tweening;
using UnityEngine;

public class Container_Point : Container
{
    public string Name;

    public bool UseCenterPoint;

    public bool UseRotation;




    public override void ComeOut()
   { 
       base.ComeOut();
    }




    void Start()
    {
       
        for (int i = 0; i < transform.childCount; i++)
        {
            OrderContrl child= transform.GetChild(i).GetComponent<OrderContrl>();
            if (child!=null)
            {
                // Runs each pre-placed child through the normal acceptance rules, so ChildOrder
                // and its position are set up the same way as for a dropped object.
                ComeIn(child.LastParent,child);
            }
        }

    }
    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        print(orderContrl + "进来了");
        //这个容器查看其类型满不满足这个子物体，如果允许 那么丢到容器的地方

      StepWithCount();
        // An empty Name accepts every object; otherwise the object's name must contain it, for
        // example Name hat matches hat_red.
        bool nameFits =  string.IsNullOrEmpty(Name)||orderContrl.name.Contains(Name);

        if (LastParent != transform&& nameFits)
        {


                if (IsAllowType(orderContrl._type))
                {

                  // When full, the previous occupant is moved under transform.root, the top of
                  // this container's hierarchy, before SetVessels is called on it.
                  if (NowCount + 1 > MaxCount&&ChildOrder!=null)
                  {
                    ChildOrder.SetParent(transform.root);
                    ChildOrder.SetVessels(true);
                     }
              
                        orderContrl.SetParent(transform);
                        StepWithCount();
                        orderContrl.SetLastParent(transform);
                        ChildOrder = orderContrl;
                        Vector3 target = MyselfOrder.GetBoundsBottomPoint(collider2d.bounds);
                        if (!UseCenterPoint)
                        {
                            // Raises the target by half the object's height so the object rests on
                            // the bottom point instead of being centred on it.
                            target.y += orderContrl.Height() / 2;
                        }
                        else
                       {
                        target=transform.position ;
                       }

                        if (UseRotation)
                        {
                            orderContrl.transform.DORotate(transform.eulerAngles,0.2f);
                        }
                        orderContrl.FalledTween=orderContrl.transform.DOMove(target, 0.1f);
                        ComeInEvents.Invoke();
                    return;
                }

           
        }

        // Reached for same-container drops, for name mismatches and for disallowed types.
        print("被这个容器丢出去了！");
       
        orderContrl.SetLastParent(transform);
        orderContrl.SetVessels(true);
    }

    public void CloseBox()
    {
        ChildOrder.box.enabled = false;
    }
    public void CloseEyes()
    {
        ChildOrder.Character.Sleep();
    }
    public void OpenEyes()
    {
        ChildOrder.Character._Awake();
    }
}
