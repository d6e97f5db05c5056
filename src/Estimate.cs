/*
 * Runs a rate-the-game prompt. Start fills a four-string alert text array in Chinese or English.
 * It also hides the object named buyBtn once Buy reports payment, either at once or later through
 * its BoughtAction event. OnClick sets OnRateAnswer as the shared MyAlert callback before showing
 * the dialog, and the returned index decides whether a store review URL or a market page opens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Estimate : MonoBehaviour {

    void Start ()
    {
        if (Util.CommonUtil.IsChinese())
        {
            alertTexts[0] = "请给个好评吧";
            alertTexts[1] = "有了大家的支持我们会更加努力的做出更多的精品游戏，动动小手给个好评吧，谢谢!";
            alertTexts[2] = "稍后提醒";
            alertTexts[3] = "给好评";
        }
        else
        {
            alertTexts[0] = "Rate this game";
            alertTexts[1] = "Rate this game please! We appreciate your comments as they means a lot to us!";
            alertTexts[2] = "Remind Me Later";
            alertTexts[3] = "Rate it Now";
        }
        if (Buy.GetInstance().Payed)
        {
            OnPayed();
        }
        else
        {
            Buy.GetInstance().BoughtAction += OnPayed;
        }

    }

    void OnPayed()
    {
        GameObject btn = GameObject.Find("buyBtn");
        // GameObject.Find returns null when no active object has that name, so this check skips
        // the hide when the button is absent or already inactive.
        if (btn)
        {
            btn.SetActive(false);
        }
    }

    static int appID = 123456789;
    static string googlePlayId = "com.sampleworks.games.greenvalley";

    string[] alertTexts = new string[4];

    public void OnClick()
    {
        MyFlurry.LogEvent("去评价");
        // CallBack is static and shared by every MyAlert user, so it has to be set right before
        // ShowAlertDialog; any later caller replaces it.
        MyAlert.CallBack = OnRateAnswer;
        MyAlert.GetInstance().ShowAlertDialog(alertTexts);

    }

    static  void OnRateAnswer(int index)
    { 
        if (index == 1)
        {

            var url = "itms-apps://itunes.apple.com/us/app/id" + appID + "?mt=8&action=write-review";
            Application.OpenURL(url);
        }
        if (index == -2)
        {
            MapOnClick.RateToOther("com.sampleworks.games.greenvalley.huawei", "com.huawei.appmarket");
        }
    }


}
