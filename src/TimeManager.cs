/*
 * This keeps a counter in the PlayerPrefs key "count" and a refresh time stored as JSON under
 * "RefreshTime". A coroutine updates NowTime every second and writes 3 to the count once it is at
 * or below zero and the refresh time has passed. Reduce spends one, and at zero it sets the
 * refresh time four hours after NowTime. CountDown reports the time remaining. GetInstance finds
 * an instance in the scene or creates one that persists across scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
public class TimeManager : MonoBehaviour
{
    private static TimeManager _Intsance;
    private TimeSpan timeSpan = new TimeSpan(4, 0, 0);
    DateTime NowTime;
    DateTime RefreshTime;
    int Count;
    public static TimeManager GetInstance()
    {
        // The scene is searched on every call, not only the first.
        _Intsance = FindObjectOfType<TimeManager>();
        if (_Intsance == null)
        {
            GameObject getObj = new GameObject("TimeManager");
            _Intsance = getObj.AddComponent<TimeManager>();
            GameObject.DontDestroyOnLoad(getObj);
        }
        return _Intsance;

    }
   
    private void Awake()
    {
      
        GetRefreshTime();
        
        // Calling GetCount here is what loads the Count field from PlayerPrefs.
        print(GetCount() + "前面的是次数" + RefreshTime + "RefreshTime");
        StartCoroutine(RefreshNowTime());
        NowTime = DateTime.Now;
    }
    IEnumerator RefreshNowTime()
    {
        
        while (true)
        {
            NowTime = DateTime.Now;
            yield return new WaitForSeconds(1);
            RefreshCount();
        }
    }
    void RefreshCount()
    {
        // SetCount writes only to PlayerPrefs. The Count field picks up the new value only at the
        // next GetCount call.
        if (Count <= 0 && NowTime > RefreshTime)
        {
            //刷新准备时间
            SetCount(3);
        }
    }
    void GetRefreshTime()
    {
        string getRefreshTime = PlayerPrefs.GetString("RefreshTime");
        // GetString returns "" for a missing key. A serialized DateTime is a quoted string, so
        // anything of length 2 or less is skipped. RefreshTime then stays DateTime.MinValue, which
        // means the first RefreshCount check already finds it passed.
        if ((getRefreshTime).Length>2)
        {
            RefreshTime = JsonConvert.DeserializeObject<DateTime>(getRefreshTime);
        }
    }
    public void GiveARefreshTime()
    {
        //刷新Json时间
        RefreshTime = NowTime+ timeSpan;
        print("RefreshTime"+RefreshTime);
        string s= JsonConvert.SerializeObject(RefreshTime);
        PlayerPrefs.SetString("RefreshTime", s);
        print("RefreshTime" + RefreshTime);

    }
    public int GetCount()
    {
        Count= PlayerPrefs.GetInt("count");
        return Count;
    }
    public  void  SetCount(int count)
    {
        PlayerPrefs.SetInt("count", count);
    }
    /// <summary>
    /// This works on the Count field, so a GetCount call must come first to load it.
    /// </summary>
    public void Reduce() 
    {
        //减少次数
        Count--;
        SetCount(Count);
        if (Count <= 0)
        {
            GiveARefreshTime();
        }
    }
    public void Add()
    {
        //增加次数
        Count ++;
        SetCount(Count);
    }
    public TimeSpan CountDown ()
    {
        //倒计时
        return RefreshTime - NowTime;
    }
   
}
