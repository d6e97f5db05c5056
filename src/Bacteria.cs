/*
 * A tappable germ for a tapping mini-game, driven by the ModelButton click event that is wired up
 * in Start. Awake caches the camera, canvas and sprite components, and Unity runs it before
 * OnEnable, which relies on those references. Each enable resets the shared tap counter, freezes
 * the camera and starts the idle animation for the germ's colour: yellow bobs through chained
 * tweens, red blinks its sprite and blue restarts its DOTween animation. The sixth counted tap,
 * summed over all germs, plays the finish effect and re-enables the camera. Five seconds later
 * close brings back both canvases and hides the germ group.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Bacteria : MonoBehaviour
{
    public enum bacteria
    {
        red,
        blue,
        yellow
    }

    /// <summary>
    /// Local position captured in Awake; the yellow bob tweens are measured from its y, so it is
    /// the rest height.
    /// </summary>
    private Vector2 StartPos;

    private DOTweenAnimation TweenAnimation;

    public bacteria _bacteria;

    public Sprite[] sprites;

    private SpriteRenderer sr;

    private ModelButton button;

    /// <summary>
    /// Static, so every germ instance shares one counter, and any instance's OnEnable sets it back
    /// to zero.
    /// </summary>
    public static int count;

    public ParticleSystem Finish;

    private MoveCamera moveCamera;

    private GameObject Canvas;

    private ParticleSystem system;
    private Coroutine blink;

    private void Awake()
    {
        moveCamera = Camera.main.GetComponent<MoveCamera>();
        Canvas = Camera.main.transform.Find("Canvas").gameObject;
        StartPos = transform.localPosition;
        TweenAnimation = GetComponent<DOTweenAnimation>();
        sr = GetComponent<SpriteRenderer>();
        button = GetComponent<ModelButton>();
        // Only yellow starts from Awake, and its loop then keeps itself going through Invoke; red
        // and blue start from OnEnable because OnDisable stops their coroutine.
        switch (_bacteria)
        {
            case bacteria.yellow:
                YellowBacteria();
                break;
        }
    }

    private void Start()
    {
        // One shared "eat" particle system, found by name, is moved onto whichever germ was
        // tapped.
        system = GameObject.Find("eat").GetComponent<ParticleSystem>();
        button.MyOnClick.AddListener(new UnityAction(OnClick));
    }

    /// <summary>
    /// Each enable hides both canvases and stops camera movement. It also resets the shared count
    /// to zero, restores white, which makes the germ tappable again, and starts the red and blue
    /// germs' coroutines.
    /// </summary>
    private void OnEnable()
    {
        if (moveCamera.enabled)
        {
            moveCamera.enabled = false;
        }
        Canvas.SetActive(false);
        transform.root.Find("Canvas").gameObject.SetActive(false);
        sr.color = Color.white;
        count = 0;
        switch (_bacteria)
        {
            case bacteria.red:
                blink = StartCoroutine(RedBacteria());
                break;
            case bacteria.blue:
                blink = StartCoroutine(BlueBacteria());
                break;
        }
    }

    private void OnDisable()
    {
        if (blink != null)
            StopCoroutine(blink);
    }

    private void OnClick()
    {
        // White doubles as the "not yet tapped" flag: once DOFade lowers the alpha, the colour no
        // longer equals white, so further taps on this germ are ignored until OnEnable restores
        // it.
        if (sr.color == Color.white)
        {
            count++;
            sr.DOFade(0f, 0.3f);
            system.Play();
            transform.parent.GetComponent<AudioSource>().Play();
            system.transform.position = transform.position;
            // Equality means the finish fires only on the sixth counted tap; a seventh tap cannot
            // retrigger it.
            if (count == 6)
            {
                Vector2 cameraPos = Camera.main.transform.position;
                // Assigning a Vector2 sets z to 0; with the camera at (3, 0) the effect is placed
                // at (3, 5.4, 0).
                Finish.transform.position = cameraPos + Vector2.up * 5.4f;
                Finish.Play();
                Invoke("close", 5f);
                moveCamera.enabled = true;
            }
        }
    }

    private void close()
    {
        Canvas.SetActive(true);
        transform.root.Find("Canvas").gameObject.SetActive(true);
        // Deactivates the grandparent, which holds this germ and its siblings, so each germ's
        // OnDisable stops its coroutine.
        transform.parent.parent.gameObject.SetActive(false);
    }

    private void YellowBacteria()
    {
        // Rises 2 units in 0.4 to 0.5 s, returns in another 0.4 to 0.5 s, then waits 1.5 s, so one
        // cycle takes about 2.3 to 2.5 s.
        transform.DOLocalMoveY(StartPos.y + 2f, UnityEngine.Random.Range(0.4f, 0.5f), false).SetEase(Ease.OutQuad).OnComplete(delegate
        {
            transform.DOLocalMoveY(StartPos.y, UnityEngine.Random.Range(0.4f, 0.5f), false).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                Invoke("YellowBacteria", 1.5f);
            });
        });
    }

    private IEnumerator RedBacteria()
    {
        while (true) {
            // Shows sprites[0] for 0.1 s every 1.4 to 1.5 s and then returns to sprites[1], so the
            // array needs at least two entries.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.4f, 1.5f));
            sr.sprite = sprites[0];
            yield return new WaitForSeconds(0.1f);
            sr.sprite = sprites[1];
        }
    }

    private IEnumerator BlueBacteria()
    {
        // Unity object truthiness: if no DOTweenAnimation was found in Awake, the loop body never
        // runs.
        while (TweenAnimation)
        {
            TweenAnimation.DORestart();
            print(1111111);
            yield return new WaitForSeconds(2.5f);
        }
    }
}
