/*
 * Makes a ModelButton open another app's page in an Android market and log an event. Start hooks
 * OnClick to the button and picks a sprite for the first grandchild, if there is one, by language.
 * It also bobs the first child up and down without end. OnClick calls OnRateToHuawei, then passes
 * AppName to MyFlurry.LogEvent, with a suffix added when the root is named "map".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent(typeof(ModelButton))]
public class MapOnClick : MonoBehaviour
{
    ModelButton button;

    [SerializeField]
    private string Android;
    [SerializeField]
    private string IOS;

    [SerializeField]
    private bool IsSelf;

    [SerializeField]
    private string AppName;

    public string AppID;

    public Sprite sprite1, sprite2;

    SpriteRenderer Sr;
    // Use this for initialization
    void Start()
    {
        button = GetComponent<ModelButton>();
        button.MyOnClick.AddListener(OnClick);
        // GetChild(0) must exist; the grandchild is optional, and without it neither the sprite
        // swap nor the bobbing tween runs.
        if (transform.GetChild(0).childCount >= 1)
        {
            Sr = transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        }
        if(Sr != null)
        {
            if (Util.CommonUtil.IsChinese())
            {
                Sr.sprite = sprite1;
            }
            else
            {
                Sr.sprite = sprite2;
            }

            // The height offset of 0.4 to 0.69 and the delay of 0 to 0.79 seconds are drawn per
            // instance, so separate buttons bob out of step; SetLoops(-1, Yoyo) repeats the move
            // up and back down with no end.
            transform.GetChild(0).DOLocalMoveY(transform.GetChild(0).localPosition.y + UnityEngine.Random.Range(0.4f,0.69f), 1.5f).SetDelay(UnityEngine.Random.Range(0f,0.79f)).SetLoops(-1, LoopType.Yoyo);
        }

    }

    void OnClick()
    {
        OnRateToHuawei();
        string eventName = AppName;
        if (transform.root.name == "map")
        {
            eventName += "地图";
        }
        MyFlurry.LogEvent(eventName);
    }

    public void OnRateToHuawei()
    {
        if(Android.Length > 0)
        {
            // Remove(0, 20) drops the first 20 characters and a fixed suffix is added, so Android
            // must hold at least 20 characters or Remove throws; when Android is empty the AppID
            // set in the inspector is used.
            AppID = Android.Remove(0, 20) + ".huawei";
        }
        RateToOther(AppID, "com.huawei.appmarket");
    }


    public static void RateToOther(string appPkg, string marketPkg)
    {
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + appPkg);
            intentObject.Call<AndroidJavaObject>("setData", uriObject);
            intentObject.Call<AndroidJavaObject>("setPackage", marketPkg);
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
}
