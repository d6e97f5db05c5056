/*
 * Switches the scene between day and night and dims a light overlay. Each toggle method plays
 * sound 14, increments the static SM_Count and reads its parity. An even count fades the night
 * renderers to alpha 0 and shows SunOrMoonSprites[0]; an odd count fades them to alpha 1 and shows
 * SunOrMoonSprites[1]. Each toggle drives only its own group of renderers, while Init re-applies
 * the current parity to all groups at once. Gamma turns the parity and SceneContrl.NowLuminance
 * into the alpha of Light, and the lamp switches shift NowLuminance before calling it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BGContrl : MonoBehaviour
{
    [Header("日和月")]
    [SerializeField] SpriteRenderer SunOrMoonSR;
    [Header("存放日月图片的数组")]
    [SerializeField] Sprite[] SunOrMoonSprites;
    [Header("夜晚的云")]
    [SerializeField] SpriteRenderer NightCloud;
    [Header("夜晚的云")]
    [SerializeField] SpriteRenderer NightCloud2;
    [Header("夜晚的背景")]
    [SerializeField] SpriteRenderer NightSR;
    [Header("夜晚的山")]
    [SerializeField] SpriteRenderer NightHill;
    [Header("夜晚的山")]
    [SerializeField] SpriteRenderer NightHill2;
     BoxCollider           BtnCollider;
    /// <summary>
    /// Static, so one parity is shared by every BGContrl instance and is kept across scene loads.
    /// Only SM_Count % 2 is ever read, so an odd value shows the night overlays and an even value
    /// hides them.
    /// </summary>
    public static int      SM_Count;
    [Header("风车场景的窗子")]
    [SerializeField] SpriteRenderer Night_Windows;
    [Header("场景内的光线")]
    [SerializeField] SpriteRenderer Light;
    public SpriteRenderer Night_1;
    public SpriteRenderer Night_2;
    public SpriteRenderer Night_3;
    public SpriteRenderer SunAndMoon;
    public SpriteRenderer Sun_Moon;
    public SpriteRenderer Night_BG;
    public SpriteRenderer SunMoon1_mj;
    public SpriteRenderer SunMoon2_mj;
    public SpriteRenderer BG_Night_1;
    public SpriteRenderer BG_Night_2;
    public SpriteRenderer DayAndMoon_jt;
    public SpriteRenderer Night_Windows_jt;
    public SpriteRenderer Night_BG_jt;
    public SpriteRenderer SunAndMoon_jys;
    public SpriteRenderer SunAndMoon_jys2;
    public SpriteRenderer BG_Night_jys;
    public SpriteRenderer BG_Night_jys2;
    public AudioSource source;

    int WillmillCount =1;
    void Start()
    {
        
        // Cached from the sun/moon renderer. DayFollowsNight and Init toggle it, so Start must run
        // before either of them is called.
        BtnCollider = SunOrMoonSR.GetComponent<BoxCollider>();
    }
    public void DayFollowsNight()
    {
        AudionManager.GetInstance().PlaySound(14);
        // The count is incremented before the parity is read. Starting from 0, this call fades all
        // five night renderers to alpha 1 over 2.4 s and sets NowLuminance to 0.5.
        SM_Count++;
        NightSR.DOFade(SM_Count % 2, 2.4f);
        NightCloud.DOFade(SM_Count % 2, 2.4f);
        NightHill.DOFade(SM_Count % 2, 2.4f);

        NightCloud2.DOFade(SM_Count % 2, 2.4f);
        NightHill2.DOFade(SM_Count % 2, 2.4f);
        // Only this toggle resets NowLuminance, which discards any lamp adjustments: an even count
        // gives 1 and an odd count gives 0.5.
        SceneContrl.NowLuminance = SM_Count % 2 == 0 ? 1 : 0.5f;
        // The collider stays off until the sun/moon has left and come back, so the button can't be
        // pressed mid-animation and advance SM_Count again.
        BtnCollider.enabled = false;
        // Exits to (-13,3) in 0.8 s, jumps to (14,4), then slides to (-4.5,4) in 1.6 s. Since 0.8
        // + 1.6 = 2.4 s, the motion lasts as long as the background fades.
        SunOrMoonSR.transform.DOLocalMove(new Vector2(-13, 3), 0.8f).OnComplete(() =>
         {
             SunOrMoonSR.transform.localPosition = new Vector2(14, 4);
             SunOrMoonSR.transform.DOLocalMove(new Vector2(-4.5f, 4), 1.6f);
             // The sprite is swapped at the jump, while the object is away from its resting spot.
             // SunOrMoonSprites needs at least two entries.
             SunOrMoonSR.sprite = SunOrMoonSprites[SM_Count % 2];
             BtnCollider.enabled = true;
         });
        // Runs at once with the new NowLuminance; its 0.5 s fade ends well before the 2.4 s
        // background fades.
        Gamma();
        
    }
    public void WindowsIsDayOrNight(GameObject window)
    {
        AudionManager.GetInstance().PlaySound(14);
        
        // Only the window overlay follows this toggle, but SM_Count is shared, so the next toggle
        // anywhere continues from this parity.
        SM_Count++;
        Night_Windows.DOFade(SM_Count % 2, 2);
        Gamma();
        
    }
    public void DayAndNight()
    {
        AudionManager.GetInstance().PlaySound(14);
        SM_Count++;
        Night_1.DOFade(SM_Count % 2, 0.6f);
        Night_2.DOFade(SM_Count % 2, 0.6f);
        // Night_3 gets a sprite instead of a fade, so it changes at once while Night_1 and Night_2
        // fade over 0.6 s.
        Night_3.sprite = SunOrMoonSprites[SM_Count % 2];
        SunAndMoon.sprite = SunOrMoonSprites[SM_Count % 2];
        
        Gamma();
        
    }
    public void DayAndNightSwitch()
    {
        AudionManager.GetInstance().PlaySound(14);
        SM_Count++;
        Night_BG.DOFade(SM_Count % 2, 2f);
        Sun_Moon.sprite = SunOrMoonSprites[SM_Count % 2];
        
        Gamma();
        
    }
    public void DayAndNightSwitch_mj()
    {
        AudionManager.GetInstance().PlaySound(14);
        // This toggle and DayAndNightSwitch_jys do not call Gamma, so Light keeps whatever alpha
        // it already had.
        SM_Count++;
        SunMoon1_mj.sprite = SunOrMoonSprites[SM_Count % 2];
        SunMoon2_mj.sprite = SunOrMoonSprites[SM_Count % 2];
        BG_Night_1.DOFade(SM_Count % 2, 2f);
        BG_Night_2.DOFade(SM_Count % 2, 2f);
    }
    public void DayAndNightSwitch_jt()
    {
        AudionManager.GetInstance().PlaySound(14);
        SM_Count++;
        Night_Windows_jt.DOFade(SM_Count % 2, 2f);
        Night_BG_jt.DOFade(SM_Count % 2, 2f);
        DayAndMoon_jt.sprite = SunOrMoonSprites[SM_Count % 2];
        Gamma();
    }
    public void DayAndNightSwitch_jys()
    {
        AudionManager.GetInstance().PlaySound(14);
        SM_Count++;
        SunAndMoon_jys.sprite = SunOrMoonSprites[SM_Count % 2];
        SunAndMoon_jys2.sprite = SunOrMoonSprites[SM_Count % 2];
        BG_Night_jys.DOFade(SM_Count % 2, 2f);
        BG_Night_jys2.DOFade(SM_Count % 2, 2f);
    }
    /// <summary>
    /// An even parity clears the Light overlay whatever NowLuminance is. An odd parity uses 1 -
    /// NowLuminance: a NowLuminance of 0.5 gives alpha 0.5, and after one LightSwitch_1 lamp is
    /// turned on, 1.0 gives alpha 0.
    /// </summary>
    public void Gamma()
    {
        if (SM_Count % 2 == 0)
        {
            Light.DOFade(0, 0.5f);
        }
        else
        {
            Light.DOFade(1-SceneContrl.NowLuminance, 0.5f);
        }
    }

    /// <summary>
    /// Flips the lamp, then raises NowLuminance by 0.25 if the lamp ends active and lowers it by
    /// 0.25 if not, so switching on and then off returns the value to where it started. The other
    /// LightSwitch methods differ only in step size.
    /// </summary>
    public void LightSwitch_2(GameObject lamp)
    {
        source.Play();
        lamp.SetActive(!lamp.activeSelf);
        SceneContrl.NowLuminance = lamp.activeSelf ? SceneContrl.NowLuminance + 0.25f : SceneContrl.NowLuminance - 0.25f;
        Gamma();
    }
    public void LightSwitch_1(GameObject lamp)
    {
        source.Play();
        lamp.SetActive(!lamp.activeSelf);
        SceneContrl.NowLuminance = lamp.activeSelf ? SceneContrl.NowLuminance + 0.5f : SceneContrl.NowLuminance - 0.5f;
        Gamma();
    }
    public void LightSwitch_3(GameObject lamp)
    {
        source.Play();
        lamp.SetActive(!lamp.activeSelf);
        SceneContrl.NowLuminance = lamp.activeSelf ? SceneContrl.NowLuminance + 0.167f : SceneContrl.NowLuminance - 0.167f;
        Gamma();
    }
     public void LightSwitch_4(GameObject lamp)
    {
        source.Play();
        lamp.SetActive(!lamp.activeSelf);
        SceneContrl.NowLuminance = lamp.activeSelf ? SceneContrl.NowLuminance + 0.125f : SceneContrl.NowLuminance - 0.125f;
        Gamma();
    }
     public void LightSwitch_7(GameObject lamp)
    {
        source.Play();
        lamp.SetActive(!lamp.activeSelf);
        SceneContrl.NowLuminance = lamp.activeSelf ? SceneContrl.NowLuminance + 0.072f : SceneContrl.NowLuminance - 0.072f;
        Gamma();
    }
    /// <summary>
    /// Applies the current parity to every renderer group without changing SM_Count or calling
    /// Gamma, so all groups match the shared counter. It touches every serialized renderer, so each
    /// one must be assigned.
    /// </summary>
    public void Init()
    {
        NightSR.DOFade(SM_Count % 2, 2.4f);
        NightCloud.DOFade(SM_Count % 2, 2.4f);
        NightHill.DOFade(SM_Count % 2, 2.4f);
        NightCloud2.DOFade(SM_Count % 2, 2.4f);
        NightHill2.DOFade(SM_Count % 2, 2.4f);
        BtnCollider.enabled = false;
        // Uses the same exit-and-return motion and collider lock as DayFollowsNight, so the
        // sun/moon comes to rest at (-4.5,4) showing the sprite for the current parity.
        SunOrMoonSR.transform.DOLocalMove(new Vector2(-13, 3), 0.8f).OnComplete(() =>
        {
            SunOrMoonSR.transform.localPosition = new Vector2(14, 4);
            SunOrMoonSR.transform.DOLocalMove(new Vector2(-4.5f, 4), 1.6f);
            SunOrMoonSR.sprite = SunOrMoonSprites[SM_Count % 2];
            BtnCollider.enabled = true;
        });  
        Night_Windows.DOFade(SM_Count % 2, 2);
        Night_1.DOFade(SM_Count % 2, 0.6f);
        Night_2.DOFade(SM_Count % 2, 0.6f);
        Night_3.sprite = SunOrMoonSprites[SM_Count % 2];
        SunAndMoon.sprite = SunOrMoonSprites[SM_Count % 2];
        Night_BG.DOFade(SM_Count % 2, 2f);
        Sun_Moon.sprite = SunOrMoonSprites[SM_Count % 2];
        SunMoon1_mj.sprite = SunOrMoonSprites[SM_Count % 2];
        SunMoon2_mj.sprite = SunOrMoonSprites[SM_Count % 2];
        BG_Night_1.DOFade(SM_Count % 2, 2f);
        BG_Night_2.DOFade(SM_Count % 2, 2f);
        Night_Windows_jt.DOFade(SM_Count % 2, 2f);
        Night_BG_jt.DOFade(SM_Count % 2, 2f);
        DayAndMoon_jt.sprite = SunOrMoonSprites[SM_Count % 2];
        SunAndMoon_jys2.sprite = SunOrMoonSprites[SM_Count % 2];
        SunAndMoon_jys.sprite = SunOrMoonSprites[SM_Count % 2];
        BG_Night_jys.DOFade(SM_Count % 2, 2f);
        BG_Night_jys2.DOFade(SM_Count % 2, 2f);
    }
}
