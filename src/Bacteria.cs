using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tappable germ. The static count is shared by every instance, so six cleared germs across the
/// scene trigger the finish effect.
/// </summary>
public class Bacteria : MonoBehaviour
{
    public enum bacteria
    {
        red,
        blue,
        yellow
    }

    private Vector2 StartPos;

    private DOTweenAnimation TweenAnimation;

    public bacteria _bacteria;

    public Sprite[] sprites;

    private SpriteRenderer sr;

    private ModelButton button;

    public static int count;

    public ParticleSystem Finish;

    private MoveCamera moveCamera;

    private GameObject Canvas;

    private ParticleSystem system;
    private Coroutine blink;

    private void Awake()
    {
        this.moveCamera = Camera.main.GetComponent<MoveCamera>();
        this.Canvas = Camera.main.transform.Find("Canvas").gameObject;
        this.StartPos = base.transform.localPosition;
        this.TweenAnimation = base.GetComponent<DOTweenAnimation>();
        this.sr = base.GetComponent<SpriteRenderer>();
        this.button = base.GetComponent<ModelButton>();
        switch (this._bacteria)
        {
            case bacteria.yellow:
                this.YellowBacteria();
                break;
        }
    }

    private void Start()
    {
        this.system = GameObject.Find("eat").GetComponent<ParticleSystem>();
        this.button.MyOnClick.AddListener(new UnityAction(this.OnClick));
    }

    /// <summary>
    /// Each enable hides both canvases and stops camera movement. It also resets the shared count
    /// to zero, restores white, which makes the germ tappable again, and starts the red and blue
    /// germs' coroutines.
    /// </summary>
    private void OnEnable()
    {
        if (this.moveCamera.enabled)
        {
            this.moveCamera.enabled = false;
        }
        this.Canvas.SetActive(false);
        base.transform.root.Find("Canvas").gameObject.SetActive(false);
        this.sr.color = Color.white;
        count = 0;
        switch (this._bacteria)
        {
            case bacteria.red:
                this.blink = base.StartCoroutine(this.RedBacteria());
                break;
            case bacteria.blue:
                this.blink = base.StartCoroutine(this.blue());
                break;
        }
    }

    private void OnDisable()
    {
        if (this.blink != null)
            base.StopCoroutine(this.blink);
    }

    private void OnClick()
    {
        // Only a fully white germ counts. The fade makes the colour non-white, so further taps on
        // the same germ are ignored.
        if (this.sr.color == Color.white)
        {
            count++;
            this.sr.DOFade(0f, 0.3f);
            this.system.Play();
            base.transform.parent.GetComponent<AudioSource>().Play();
            this.system.transform.position = base.transform.position;
            if (count == 6)
            {
                Vector2 vector = Camera.main.transform.position;
                // Places the finish effect 5.4 units above the camera centre.
                this.Finish.transform.position = vector + Vector2.up * 5.4f;
                this.Finish.Play();
                // close runs 5 seconds later, after the finish effect has had time to play, and
                // then hides the germs' grandparent object.
                base.Invoke("close", 5f);
                this.moveCamera.enabled = true;
            }
        }
    }

    private void close()
    {
        this.Canvas.SetActive(true);
        base.transform.root.Find("Canvas").gameObject.SetActive(true);
        base.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rises 2 units and drops back, each leg taking 0.4 to 0.5 s, then repeats via Invoke after
    /// 1.5 s.
    /// </summary>
    private void YellowBacteria()
    {
        base.transform.DOLocalMoveY(this.StartPos.y + 2f, UnityEngine.Random.Range(0.4f, 0.5f), false).SetEase(Ease.OutQuad).OnComplete(delegate
        {
            base.transform.DOLocalMoveY(this.StartPos.y, UnityEngine.Random.Range(0.4f, 0.5f), false).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                base.Invoke("YellowBacteria", 1.5f);
            });
        });
    }

    private IEnumerator RedBacteria()
    {
        while (true) {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.4f, 1.5f));
            this.sr.sprite = this.sprites[0];
            yield return new WaitForSeconds(0.1f);
            this.sr.sprite = this.sprites[1];
        }
    }

    private IEnumerator blue()
    {
        while (TweenAnimation)
        {
            this.TweenAnimation.DORestart();
            print(1111111);
            yield return new WaitForSeconds(2.5f);
        }
    }
}
