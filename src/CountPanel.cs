/*
 * Panel showing how many uses remain, according to TimeManager's count. On enable it waits 0.03 s,
 * then sets the number and icon images for a count of 2, 1, or 0 and below, and shows the tip
 * object for the device language. While PlayedAds is set, Update waits for AdMagr to report the ad
 * closed or failed. It then unmutes the audio sources found at Awake and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountPanel : MonoBehaviour
{

    [Header("计算次数的图片")]
    public Sprite[] sprites;
    public Image[] Srs_num;
    public Sprite[] sprites_num;

    [Header("显示次数的UI")]
    public Image[] Srs;
    public GameObject[] Tips;

    bool PlayedAds;

    AudioSource [] audios;
    private void Awake()
    {
        // Captured once, so sources created later are not unmuted by Update.
        audios=FindObjectsOfType<AudioSource>();
        
    }
    private void OnEnable()
    {
        // Invoke calls by string name, so renaming InIt would silently stop the panel from
        // updating.
        Invoke("InIt",0.03f);
    }
 
    void InIt()
    {
        print(TimeManager.GetInstance().GetCount() + "剩余次数");
        // Counts above 2 leave the images as they are.
        if (TimeManager.GetInstance().GetCount() == 2)
        {
            Srs_num[0].sprite = sprites_num[0];
            Srs_num[1].sprite = sprites_num[0];
            Srs[0].sprite = sprites[0];
            Srs[1].sprite = sprites[1];
        }

        if (TimeManager.GetInstance().GetCount() == 1)
        {
            Srs_num[0].sprite = sprites_num[1];
            Srs_num[1].sprite = sprites_num[1];
            Srs[0].sprite = sprites[2];
            Srs[1].sprite = sprites[1];
        }
        if (TimeManager.GetInstance().GetCount() <= 0)
        {
            Srs_num[0].sprite = sprites_num[2];
            Srs_num[1].sprite = sprites_num[2];
            Srs[0].sprite = sprites[2];
            Srs[1].sprite = sprites[3];
        }
        
        if (Util.CommonUtil.IsChinese())
        {
            Tips[0].SetActive(true);
            Tips[1].SetActive(false);
        }
        else
        {
            Tips[1].SetActive(true);
            Tips[0].SetActive(false);
        }

        Srs_num[0].SetNativeSize();
        Srs_num[1].SetNativeSize();
    }
        private void Update()
        {
            if (PlayedAds)
            {
                if (AdMagr.isClose||AdMagr.isFailed )
                {
                    // Cleared first, so the unmute and hide run only once per ad.
                    PlayedAds = false;
                    foreach (var T in audios)
                    {
                        T.mute = false;
                    }
                        gameObject.SetActive(false);
                }
            }
        }
    }
