/*
 * Click handlers for scene props, each switching between two states by the parity of its own
 * counter: odd clicks turn the effect on, even clicks turn it back. It also starts a particle
 * system 15 seconds after Start. Other handlers flip an object's active flag, log a named event
 * and show an ad.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindmillOtherEvents : MonoBehaviour
{
    /// <summary>
    /// Each counter belongs to this instance and only grows. Parity alone picks the state, so the
    /// first click always gives the on state.
    /// </summary>
    int SecretBox_ClickCount = 0;
    int Rotation_ClickCount = 0;
    int Light_ClickCount = 0;
    int Light_ClickCount_2 = 0;

    //水龙头点击记录次数
    int Water_ClickCount_1 = 0;
    int Water_ClickCount_2 = 0;

    public ParticleSystem particlesystem;
    // Use this for initialization
    void Start () {
        StartCoroutine(PlayParticlesLater());
	}
    IEnumerator PlayParticlesLater() {
        yield return new WaitForSeconds(15);
        particlesystem.Play();
    }
    public void SecretBoxClick(Transform Tf) {
        SecretBox_ClickCount += 1;
        // Odd clicks slide to x = -4 and even clicks return to 0.6167244. The same number is also
        // passed as the tween duration in seconds.
        float targetX = (SecretBox_ClickCount % 2 == 1) ? -4f : 0.6167244f;
        Tf.DOMoveX(targetX, 0.6167244f, false);
    }

    public void Rotation(Transform tf) {
        Rotation_ClickCount += 1;
        // Odd clicks tilt the object to -20 degrees about Z, and even clicks bring it back to 0.
        int angle = (Rotation_ClickCount % 2 == 1) ? -20 : 0;
        tf.DORotate(Vector3.forward * angle, 0.5f, RotateMode.Fast);
    }

    public void Light(Transform tf) {
        Light_ClickCount += 1;
        // Every child of tf needs a DOTweenAnimation component. It plays on odd clicks and pauses
        // on even ones.
        for (int i = 0; i < tf.childCount; i++) {
            if (Light_ClickCount % 2 == 1) {
                tf.GetChild(i).GetComponent<DOTweenAnimation>().DOPlay();
            } else {
                tf.GetChild(i).GetComponent<DOTweenAnimation>().DOPause();
            }
        }
    }

    public void Light2(Transform tf)
    {
        Light_ClickCount_2 += 1;
        for (int i = 0; i < tf.childCount; i++)
        {
            if (Light_ClickCount_2 % 2 == 1)
            {
                tf.GetChild(i).GetComponent<DOTweenAnimation>().DOPlay();
            }
            else
            {
                tf.GetChild(i).GetComponent<DOTweenAnimation>().DOPause();
            }
        }
    }

    public void Water_Faucet1(Transform tf) {
        Water_ClickCount_1 += 1;
        // The on state plays the sound, grows children 0 and 2 and fades child 1 in. The off state
        // pauses the sound and shrinks children 0 and 2 to zero, while child 1 is only ever faded
        // in.
        if (Water_ClickCount_1 % 2 == 1) {
            tf.GetComponent<AudioSource>().Play();
            tf.GetChild(0).DOScale(1, 0.2f);
            tf.GetChild(1).GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
            tf.GetChild(2).DOScale(1, 0.5f);
        } else {
            tf.GetComponent<AudioSource>().Pause();
            tf.GetChild(0).DOScale(0, 0.2f);
            tf.GetChild(2).DOScale(0, 0.5f);
        }
    }

    public void Water_Faucet2(Transform tf)
    {
        Water_ClickCount_2 += 1;
        if (Water_ClickCount_2 % 2 == 1)
        {
            tf.GetComponent<AudioSource>().Play();
            tf.GetChild(0).DOScale(1, 0.2f);
            tf.GetChild(1).GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
            tf.GetChild(2).DOScale(1, 0.5f);
        }
        else
        {
            tf.GetComponent<AudioSource>().Pause();
            tf.GetChild(0).DOScale(0, 0.2f);
            tf.GetChild(2).DOScale(0, 0.5f);
        }
    }

    public void _SetActive(GameObject target) {
        // Flips the target's own active flag, so an inactive parent still keeps it hidden.
        target.SetActive(!target.activeSelf);
    }
    public void LogEvent(string EventName) {
        MyFlurry.LogEvent(EventName);
    }
    public void PlayAd() {
        AdMagr.GetInstance().Show();
    }
}
