/*
 * Holds the event a Trigger fires when this child is picked, plus small actions for that event to
 * call. These fade in the sprites under child 0 one by one, click child buttons in turn, move the
 * car, and provide start and end points that detach the car and move Land.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RadomEvents : MonoBehaviour
{
    public UnityEvent RadomEvent;
    public Transform Land;
    public Vector3 ToPoint;
    public void Fructify()
    {
        StartCoroutine(_Fructify());
    }
    public void Whack_a_mole()
    {
        StartCoroutine(_Whack_a_mole());
    }
    public void BackToStartingPoint()
    {
        print("执行了没啊？");
        GameObject.FindGameObjectWithTag("Car").transform.position = ToPoint;
    }

    public void PlayAni()
    {
        GetComponent<ModelButton>().MyOnClick.Invoke();
    }

    IEnumerator _Whack_a_mole()
    {
   
        // Starts at 1, so child 0 is not clicked, and clicks are 0.2 seconds apart.
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<ModelButton>().MyOnClick.Invoke();
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator _Fructify()
    {
        var child = transform.GetChild(0);
        for (int i = 0; i < child.childCount; i++)
        {
            child.GetChild(i).GetComponent<SpriteRenderer>().DOFade(1,0.5f);
            // The next fade starts 0.4 seconds in, while the previous 0.5-second fade is still
            // running.
            yield return new WaitForSeconds(0.4f);
        }
    }

    public void Daocao()
    {
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void HitDaocao()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        transform.GetChild(0).GetComponent<ParticleSystem>().Play();
    }

    public void StartPoint()
    {
        Transform car;
        car = GameObject.FindGameObjectWithTag("Car").transform;
        if (car.position.x>transform.position.x)
        {
            // Unparenting first stops the car riding along when Land is moved.
            car.SetParent(transform.root);
            Land.position = new Vector2(-63.95808f, -4.633983f);
        }
    }

    public void OverPoint()
    {
        Transform car;
        car = GameObject.FindGameObjectWithTag("Car").transform;
        // Mirror of StartPoint, for a car left of this point.
        if (car.position.x < transform.position.x)
        {
            car.SetParent(transform.root);
            Land.position = new Vector2(388.1624f, -4.604985f);
        }
    }
}
