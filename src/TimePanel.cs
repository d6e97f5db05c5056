/*
 * This shows a countdown panel. The text updates every second from TimeManager.CountDown, and the
 * English tips sprite is used when CommonUtil.IsChinese is false. Each frame, if the stored count
 * is above zero, it spends one through Reduce and hides the panel, which also stops the coroutine.
 */
using Util;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimePanel : MonoBehaviour
{
    public Image Tips;
    public Sprite Tips_en;
    public Text TimeText;

    void Start ()
    {

        if (!CommonUtil.IsChinese())
        {
            Tips.sprite = Tips_en;
        }

        TimeManager.GetInstance();
    }
    private void OnEnable()
    {
        StartCoroutine(ShowTime());

    }

    private void Update()
    {
        if (TimeManager.GetInstance().GetCount() > 0)
        {
            TimeManager.GetInstance().Reduce();
            gameObject.SetActive(false);
        }
    }
  
    /// <summary>
    /// 显示时间
    /// </summary>
    IEnumerator ShowTime()
    {
        while (true)
        {
            TimeSpan time = TimeManager.GetInstance().CountDown();
            // Parts are not zero-padded: 3 h 5 min 9 s shows as "3:5:9".
            TimeText.text = time.Hours+":"+ time.Minutes+":"+ time.Seconds;//显示方式
            yield return new WaitForSeconds(1);}
        
    }
}
