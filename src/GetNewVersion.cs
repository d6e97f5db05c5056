/*
 * Shows an update prompt in Chinese or English through MyAlert, and opens a store URL built from
 * platformID when the answer index is 1. Start only yields for one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using UnityEngine.UI;

public class GetNewVersion: MonoBehaviour
{
    public int platformID;
    IEnumerator Start()
    {
        yield return null;
    }
    void RemindUpdate()
    {
        string[] alertTexts;
        if (Util.CommonUtil.IsChinese()) {
            alertTexts = new string[] { "新版本发布啦", "新功能，快去体验吧!", "稍后", "去更新" };
        }
        else
        {
            alertTexts = new string[] { "New Version Available", "A new version is available.Please update now.", "Later", "Update" };
        }
        
        // The lambda replaces the static MyAlert.CallBack, so it must be assigned before the
        // dialog is shown; any index other than 1 does nothing.
        MyAlert.CallBack = (int index) => {
            if (index == 1)
            {
                Application.OpenURL(("itms-apps://itunes.apple.com/us/app/id" + platformID));
            }
         };
        MyAlert.GetInstance().ShowAlertDialog(alertTexts);
    }
}
