/*
 * Bin container that consumes dropped objects. After the base placement it reparents an allowed
 * object, disables its collider and component, and bounces it to one unit above the bin. When that
 * tween ends, food, other_2 and seed objects are destroyed with a particle burst and a sound. Any
 * other allowed type is put back at its StartPos and re-enabled.
 */
using DG.Tweening;
using UnityEngine;

public class Container_Ash_bin :Container
{
    AudioSource Source;
    void Start()
    {
        Source = GetComponent<AudioSource>();
    }
    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        // The base call has already reparented and tweened the object; that fall is killed so this
        // move replaces it.
        base.ComeIn(LastParent, orderContrl);
        // Recounts children because the base call may already have reparented the object.
        StepWithCount();
        if (IsAllowType(orderContrl._type))
        {
                //它的位置和垃圾桶的重合 进垃圾桶后播放粒子特效
                    orderContrl.SetParent(transform);
                    orderContrl.KillDotween();
                // Turned off for the half-second flight; the else branch of the completion
                // callback turns both back on.
                orderContrl.box.enabled =false;
                orderContrl.enabled = false;
                orderContrl.transform.DOMove(transform.position+Vector3.up,0.5f).SetEase(Ease.OutBounce).OnComplete(
                ()=>{
                        if (orderContrl._type == ObjType.food || orderContrl._type == ObjType.other_2||orderContrl._type==ObjType.seed)
                        {
                            orderContrl.destroy();
                            particle.transform.position = transform.position;
                            particle.Play();
                            Source.Play();
                        }
                        else
                        {
                            // Non-consumable objects return to where they started, and the
                            // particle effect plays at that spot instead of at the bin.
                            orderContrl.transform.position = orderContrl.StartPos;
                            orderContrl.enabled=true;
                            orderContrl.box.enabled=true;
                            particle.transform.position =orderContrl.StartPos;
                            particle.Play();
        
                        }                 
                        });
         }
        else
        {        
                orderContrl.SetLastParent(transform);
                orderContrl.SetVessels(true); 
        }

    }
}
