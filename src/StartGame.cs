/*
 * Drives the start screen: plays the intro armature animation, picks the title slot and privacy
 * image by language, and chooses between pad and phone layouts. It also downloads a JSON catalogue
 * of recommended apps. Once the catalogue is parsed, Update starts the icon and more-apps image
 * downloads that fill the recommendApp slots for the chosen layout, and each slot displays once
 * both of its images have arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using System;
using UnityEngine.UI;

/// <summary>
/// Filled by JsonUtility, so the field names must match the JSON keys; a missing apps array is
/// treated by Update as zero apps.
/// </summary>
[Serializable]
public class SeverData
{
    
    public string baseUrl;//抓取到
    public app[] apps;//抓取到
    public string more;//抓取到

}
[Serializable]

public class app
{
    public string icon;//抓取到
    public string link;//抓取到
}

public class StartGame : MonoBehaviour
{
    [SerializeField]
    private UnityArmatureComponent StartGame_UAC;
    private DragonBones.AnimationState StartState;
    [SerializeField]
    private GameObject StartBtn;
    private SeverData data;
    public recommendApp[] Apps;//华为推荐应用。
    public recommendApp[] App_pad;//华为pad推荐应用。

    private bool IsPad;//检测手机是横向还是纵向模拟器
    private bool isShowApps;
    public string CACHE;
    public string PLATFORM;
    private string Json;
    public GameObject view_prefab;
    public Image yszc;
    public Sprite yszc_zh_spr;
    [SerializeField]
    private BuyContrl buyContrl;
    
    void Start()
    {
        StartState=StartGame_UAC.animation.FadeIn("kais", 0.2f);
        if (Util.CommonUtil.IsChinese())
        {
            StartGame_UAC.armature.GetSlot("timu1").displayIndex = 1;
            yszc.sprite = yszc_zh_spr;
            yszc.SetNativeSize();
        }
        else
        {
            StartGame_UAC.armature.GetSlot("timu1").displayIndex = 0;
        }
        // A single play, so isCompleted becomes true and Update can switch to the hd animation.
        StartState.playTimes = 1;

        float Width=Screen.width;//720
        float Height=Screen.height;//1280
        string deviceName= SystemInfo.deviceModel.ToLower().Trim();   
        
        // Uses the pad layout when the model name starts with pad or width/height is under 1.5;
        // for example, 2048x1536 gives 1.33 (pad) while 1920x1080 gives 1.78 (phone).
        if (deviceName.StartsWith("pad")||Width/Height<1.5f)
        {
            print("屏幕比"+Screen.width/Screen.height+Screen.width+"$$$"+Screen.height+deviceName.StartsWith("pad")+IsPad+ (Width / Height == 1));
            IsPad=true;
            print(IsPad);
        }     


        DateTime utcTime=DateTime.UtcNow;
        // Hours, minutes and seconds are concatenated without padding, so 09:05:07 gives 957; the
        // result is sent as a cache-busting query value.
        CACHE = utcTime.Hour.ToString() + utcTime.Minute.ToString() + utcTime.Second.ToString();
        PLATFORM = "android";
        StartCoroutine(LoadCatalogue());
        buyContrl.payed();
    }

    void Update()
    {
        // Runs once: StartState is cleared after the intro completes, so the button is shown and
        // hd is started a single time.
        if (StartState != null && StartState.isCompleted == true)
        {
            StartBtn.SetActive(true);
            StartGame_UAC.animation.Play("hd", -1);
            StartState = null;
        }

        // isShowApps is set by LoadCatalogue and cleared at the end of this block, so these
        // downloads start once per catalogue load.
        if (isShowApps && data != null)
        {            
            StartCoroutine(LoadMoreAppImage());
            int appCount = data.apps != null ? data.apps.Length : 0;
            print(appCount);
            if (IsPad)
            {
                // Pad shows up to five slots and phone up to four; a catalogue with fewer apps
                // fills fewer slots.
                int padCount = Mathf.Min(5, appCount);
                for (int i = 0; i < padCount; i++)
                {
                    StartCoroutine(LoadIcon(data.baseUrl + data.apps[i].icon, i));     
                    // Link is set now; the icon arrives later via LoadIcon, and
                    // recommendApp waits for both.
                    App_pad[i].Link = data.apps[i].link;
                }
            }
            else
            {
                int phoneCount = Mathf.Min(4, appCount);
                for (int i = 0; i < phoneCount; i++)
                {
                    StartCoroutine(LoadIcon(data.baseUrl + data.apps[i].icon, i));        
                    Apps[i].Link = data.apps[i].link;
                }
            }
            isShowApps = false;
        }
    }

    public void LoadURL()
    {
        GameObject go = Instantiate(view_prefab);
        UniWebView webView = go.GetComponent<UniWebView>();
        webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    IEnumerator LoadCatalogue()
    {
        string URL = "http://cn.games.example/cp/getUnityInfo?app_id=com.papoworld.apps.papotownfarm.huawei&platform=huawei&_cache=" + CACHE;
        WWW www = new WWW(URL);
        yield return www;
        Json = www.text;
        print(Json);
        // Parsing happens after the request completes, and setting isShowApps hands the result to
        // Update on a later frame.
        data = JsonUtility.FromJson<SeverData>(Json);
        isShowApps = true;
        www.Dispose();
    }

    IEnumerator LoadMoreAppImage()
    {
        WWW www = new WWW(data.baseUrl + data.more);
        yield return www;

        // One shared sprite made from the more image, with its pivot at the bottom-left, goes to
        // every slot of the current layout.
        Sprite sprite = Sprite.Create(www.texture,
                                        new Rect(0, 0, www.texture.width, www.texture.height),
                                        Vector2.zero);
        www.Dispose();
        if (IsPad)
        {
            for (int i = 0; i < 5; i++)
            {
                App_pad[i].moreApp = sprite;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                Apps[i].moreApp = sprite;
            }
        }
    }

    /// <summary>
    /// index is the slot in App_pad or Apps that matches the catalogue entry whose icon URL was
    /// passed.
    /// </summary>
    IEnumerator LoadIcon(string url,int index)
    {
        WWW www = new WWW(url);
        yield return www;
        if (IsPad)
        {
            App_pad[index].sprite = Sprite.Create(www.texture,
                                                  new Rect(0, 0, www.texture.width, www.texture.height),
                                                  Vector2.zero);
        }
        else
        {
            Apps[index].sprite = Sprite.Create(www.texture,
                                               new Rect(0, 0, www.texture.width, www.texture.height),
                                               Vector2.zero);
        }
        www.Dispose();
    }

    public void MoreAppsBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=7186791252237508317");
        MyFlurry.LogEvent(" MoreApps按钮");
    }

}
