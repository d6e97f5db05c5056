/*
 * Shows a loading overlay. Each time the object is enabled it shows a banner ad and activates one
 * random child among the first five. After three seconds it hides the banner and the object, then
 * invokes SceneContrl.LoadedScene. Awake finds SceneContrl and adds a listener that only logs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{
    List<string> AnimationStateName = new List<string>() { "zou", "hd", "dj", "zoulu", "dj" };
    int index;
    float timer;
    DragonBones.AnimationState state;

    SceneContrl sceneContrl;

    void Awake()
    {
       sceneContrl = GameObject.Find("SceneContrl").GetComponent<SceneContrl>();
        sceneContrl.LoadedScene.AddListener(() => {
            Debug.Log("回调执行！！！");
        });
    }

    void OnEnable()
    {
        AdMagr.GetInstance().Show_Banner();
        StartCoroutine(ShowThenHide());
    }

    void ShowRandomCharacter()
    {
        // The integer Random.Range excludes its upper bound, so index runs from 0 to 4 to match
        // the loop; the object needs at least five children.
        index = UnityEngine.Random.Range(0, 5);
        Debug.Log(index);
        for (int i = 0; i < 5; i++)
        {
            if (index == i)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    IEnumerator ShowThenHide()
    {
        ShowRandomCharacter();
        yield return new WaitForSeconds(3);
        AdMagr.GetInstance().Hide_Banner();
        // Deactivating stops this object's coroutines, but this run continues to its end because
        // no yield follows, so LoadedScene is still invoked.
        gameObject.SetActive(false);
        if(sceneContrl != null && sceneContrl.LoadedScene != null)
        {
            sceneContrl.LoadedScene.Invoke();
        }
    }
}
