/*
 * This toggles a hidden area. Each Switch call alternates between Open on odd counts and Close on
 * even counts. Either way, the door tweens first and the wall follows, the "dj" armature animation
 * plays once, a sound plays, and the camera's right limit becomes 41 when open or 28 when closed.
 * When re-enabled while open, the limit of 41 is restored after 0.6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Util;

public class Hidden_Level : MonoBehaviour
{
    public Transform Wall;
    public Transform Door;
    int count;
    MoveCamera moveCamera;
    /// <summary>
    /// Indices 0 and 1 are the closed door and wall positions; indices 2 and 3 are the open ones.
    /// </summary>
    List<Vector2> doorWallPositions = new List<Vector2> { new Vector2(22.83f, 0), new Vector2(33.2f, -0.14f), new Vector2(22.83f, 11), new Vector2(51, -1) };
    DragonBones.UnityArmatureComponent UAC;
    public AudioSource source;
    public AudioSource source2;
    void Start()
    {
        UAC = GetComponent<DragonBones.UnityArmatureComponent>();
        moveCamera = GameObject.Find("SceneContrl").GetComponent<SceneContrl>().MainCamera.GetComponent<MoveCamera>();

    }

    void OnEnable()
    {
        StartCoroutine(RestoreOpenLimit());
    }

    IEnumerator RestoreOpenLimit()
    {
        yield return new WaitForSeconds(0.6f);
        // An odd count means the last Switch call opened the area.
        if (count % 2 == 1)
        {
            moveCamera.Right = 41;
            moveCamera._Init();
        }
    }
    public void Switch()
    {
        count++;
        if (count % 2 == 1)
        {
            Open();
        }
        else
        {
            Close();
        }
    }
    void Close()
    {
        // The wall starts moving only after the door's one-second tween completes.
        Door.DOLocalMove(doorWallPositions[0], 1).OnComplete(() => Wall.DOLocalMove(doorWallPositions[1], 1));
        UAC.animation.Play("dj").playTimes = 1;
        moveCamera.Right = 28;
        moveCamera._Init();
        source2.Play();
    }

    void Open()
    {
        source.Play();
        Door.DOLocalMove(doorWallPositions[2], 1).OnComplete(() => Wall.DOLocalMove(doorWallPositions[3], 1));
        UAC.animation.Play("dj").playTimes = 1;
        moveCamera.Right = 41;
        moveCamera._Init();
    }
}
