/*
 * Scrolls two stacked children like a ticker: every 10 s both tween up 2.919 units over 0.5 s.
 * Update wraps any child that passes ±6 by reflecting it across the other child's y.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Prompt_Dialog_Box : MonoBehaviour
{
    private BoxCollider box;

    private Transform child_1;

    private Transform child_2;

    private int FingerID = int.MinValue;

    private Vector2 StartPos;

    private void Start()
    {
        box = GetComponent<BoxCollider>();
        child_1 = transform.GetChild(0);
        child_2 = transform.GetChild(1);
        StartCoroutine(Move());
    }

    protected void Update()
    {
        if (child_1.localPosition.y > 6f || child_1.localPosition.y < -6f)
        {
            // Mirrors child_1 across child_2: with child_2 at 0 and child_1 at 6.5, child_1 moves
            // to -6.5.
            child_1.localPosition = new Vector3(child_1.localPosition.x, 2f * child_2.localPosition.y - child_1.localPosition.y, child_1.localPosition.z);
        }
        if (child_2.localPosition.y > 6f || child_2.localPosition.y < -6f)
        {
            // The same reflection the other way, placing child_2 on the far side of child_1 at the
            // same distance.
            child_2.localPosition = new Vector3(child_2.localPosition.x, 2f * child_1.localPosition.y - child_2.localPosition.y, child_2.localPosition.z);
        }
    }

    private IEnumerator Move()
    {
        while (true) {
            yield return new WaitForSeconds(10f);
            child_1.DOLocalMoveY(child_1.localPosition.y + 2.919f, 0.5f, false);
            child_2.DOLocalMoveY(child_2.localPosition.y + 2.919f, 0.5f, false);
        }
    }
}
