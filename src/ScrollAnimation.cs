/*
 * Slides the item tray panel up and down with DOTween tweens and moves the main camera down while
 * it is open. OpenScroll raises the panel to y 141 and, once that tween is killed, lowers the
 * camera by 0.7. CloseScoll first returns the camera to its starting y, and only when that tween
 * is killed slides the panel to -500 and shows the open button again. The tray closes itself 10 s
 * after opening, closes on every SceneContrl transition through the action callback, and every
 * fourth open or close click shows an ad.
 */
using DG.Tweening;
using UnityEngine;

public class ScrollAnimation : MonoBehaviour
{
    RectTransform rectTransform;
    Tweener openTween, closeTween;
    GameObject GridGB;
    [HideInInspector]public float _Time = 10;
    [SerializeField]
    GameObject OpenBtn;
    AudioSource source;
    [SerializeField]
    AudioClip[] clips;
    float CamStartY;
    private int ClickCount;
    SceneContrl sceneContrl;
    // Use this for initialization
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        CamStartY = Camera.main.transform.position.y;
        GridGB = transform.GetChild(0).gameObject;
        sceneContrl = GameObject.Find("SceneContrl").GetComponent<SceneContrl>();
        sceneContrl.action += CloseScoll;
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown runs only while the grid child is active; once _Time reaches zero it stops
        // until OpenScroll or TimetoReset sets it back to 10.
        if (GridGB.activeSelf && _Time > 0)
        {
            _Time -= Time.deltaTime;
            if (_Time <= 0)
            {
                CloseScoll();
            }
        }

        // Opening and Close both add a click, so for example open, close, open, close shows one ad
        // and resets the counter.
        if(ClickCount == 4)
        {
            AdMagr.GetInstance().Show();
            ClickCount = 0;
        }
    }
    public void TimetoReset()
    {
        _Time = 10;
    }
    public void OpenScroll()
    {
        ClickCount++;  
        AudionManager.GetInstance().PlaySound(Audio.收起动物);
        _Time = 10;
        OpenBtn.SetActive(false);

        // DOTween runs OnKill when a tween is killed, including the default auto-kill after it
        // completes, so the camera moves once the panel has risen.
        openTween = rectTransform.DOAnchorPosY(141, 0.4f).OnKill(() =>
        {
            Camera.main.transform.DOMoveY(CamStartY - 0.7f, 0.5f);
        });
        closeTween?.Kill();
    }
    void CloseScoll()
    {
        AudionManager.GetInstance().PlaySound(Audio.动物列表关闭);
        // Unity's overloaded null check treats destroyed objects as null, so a late call through
        // SceneContrl.action only plays the sound.
        if (sceneContrl != null && rectTransform != null && OpenBtn != null)
        {
            sceneContrl.MainCamera.transform.DOMoveY(CamStartY, 0.5f).OnKill(() =>
            {
                closeTween = rectTransform.DOAnchorPosY(-500, 0.6f).OnKill(() =>
                {
                    OpenBtn.SetActive(true);
                });
                openTween?.Kill();
            });
        }
    }

    public void Close()
    {
        ClickCount++;
        CloseScoll();
    }
}
