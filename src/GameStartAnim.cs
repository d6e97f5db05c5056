/*
 * Plays the opening animation sequence, with each DragonBones armature playing once and handing
 * over to the next. StartAni, which AdMagr calls when the splash ad completes, starts paopaoqiu.
 * Each COMPLETE listener hides the finished armature and plays the next: paopaoqiu, then paopaotu,
 * then papoword. At the end it invokes animFinished and deactivates this object. Start also makes
 * sure the AdMagr, TimeManager and Buy singletons exist.
 */
using System.Collections;

using DragonBones;

using DG.Tweening;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;



public class GameStartAnim : MonoBehaviour
{
    

    public UnityArmatureComponent UAC_paopaoqiu,UAC_qiu, UAC_paopaotu, UAC_papoword;

    public UnityEvent animFinished;
    void Start()
    {
        // Creating AdMagr here hooks the splash callback that later calls StartAni.
        AdMagr.GetInstance();
        TimeManager.GetInstance();
        Buy.GetInstance();



        UAC_qiu.gameObject.SetActive(false);
        UAC_paopaotu.gameObject.SetActive(false);
        UAC_papoword.gameObject.SetActive(false);
        // The listeners are added in Start, so they must be in place before StartAni runs or the
        // sequence stops after its first animation.
        UAC_paopaoqiu.AddEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
          
            UAC_paopaoqiu.gameObject.SetActive(false);
     
            UAC_paopaotu.gameObject.SetActive(true);
            UAC_paopaotu.animation.Play("hd").playTimes = 1;
        });

        UAC_qiu.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_qiu.gameObject.SetActive(false);
            

        });

        UAC_paopaotu.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
          
            UAC_paopaotu.gameObject.SetActive(false);
     
            UAC_papoword.gameObject.SetActive(true);
            UAC_papoword.animation.Play("hd").playTimes = 1;
            
        });
        UAC_papoword.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_papoword.gameObject.SetActive(false);
        
            // animFinished fires before this object is deactivated, so its listeners run while the
            // sequence object is still active.
            animFinished.Invoke();
            gameObject.SetActive(false);
        });
    }

    public void StartAni()
    {
        UAC_paopaoqiu.gameObject.SetActive(true);
        // playTimes = 1 makes each animation play once, so its COMPLETE event fires and moves the
        // sequence on.
        UAC_paopaoqiu.animation.Play("hd_1").playTimes = 1;
    }

    IEnumerator PlayQiu()
    {
        // Shows and plays the qiu armature once after a 1.17 second delay; its COMPLETE listener
        // then hides it again.
        yield return new WaitForSeconds(1.17f);
        UAC_qiu.gameObject.SetActive(true);
        UAC_qiu.animation.Play("hd").playTimes = 1;

    }
}
