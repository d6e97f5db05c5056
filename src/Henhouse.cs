/*
 * A container that takes only chickens, meaning objects whose names contain "muji" or "gongji", of
 * an allowed type arriving from somewhere else. Everything else is sent back through SetVessels.
 */
using UnityEngine;

using DG.Tweening;



public class Henhouse : Container
{




    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {

        StepWithCount();
        orderContrl.SetLastParent(transform);
        bool isChicken = orderContrl.name.Contains("muji") || orderContrl.name.Contains("gongji");



        // The LastParent check means an object dropped back onto the same henhouse is not taken in
        // again.
        if (LastParent != transform && isChicken && IsAllowType(orderContrl._type))
        {
            orderContrl.SetParent(transform);
            StepWithCount();

            // When the count goes over MaxCount, the chicken already inside is sent out and the
            // new one replaces it, sliding to the centre in 0.1 seconds.
            if (NowCount > MaxCount)
            {
                ChildOrder.SetVessels();
            }

            ChildOrder = orderContrl;


            orderContrl.FalledTween = orderContrl.transform.DOMove(transform.position, 0.1f);

        }
        else
        {
            orderContrl.SetVessels();

        }





    }




    /// <summary>
    /// The egg clears this flag on its first drag.
    /// </summary>
    public bool haveEgg;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
