/*
 * This pulses the scale to 1.05 and back forever. After a random delay of 0.1 to 3 s, it loops
 * while active: fully opaque for 3 s, a 0.5 s fade out, then 8 s of waiting, for an 11 s cycle.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipsAnimation : MonoBehaviour
{
    SpriteRenderer sr;
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        transform.DOScale(1.05f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        dealyTime = Random.Range(0.1f, 3f);
        Invoke("StartShowCycle", dealyTime);
    }
    void StartShowCycle()
    {
        // If the object is inactive when the delay ends, no cycle starts.
        if (gameObject.activeInHierarchy)
        StartCoroutine(ShowCycle());
    }
    private float dealyTime;
    IEnumerator ShowCycle()
    {
        while (gameObject.activeInHierarchy)
        {
            sr.color = Color.white;
            yield return new WaitForSeconds(3);
            dealyTime = 0.1f;
            sr.DOFade(0, 0.5f);
            yield return new WaitForSeconds(8);
        }
    }
}
