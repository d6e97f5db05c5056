/*
 * Scrolls two child tiles sideways with one claimed touch. When a tile passes ±24 local units, it
 * is moved to the far side of the other tile. A touch is claimed in Began through TouchFrame's
 * SetTouchID and TouchID and tracked in FingerID. It is released in Ended by resetting both to
 * int.MinValue. Start caches the BoxCollider and the first two children.
 */
using DG.Tweening;
using UnityEngine;

public class Map : TouchFrame
{
    int FingerID = int.MinValue;

    BoxCollider box;

    Transform child_1, child_2;

    Vector2 StartPos;

    // Use this for initialization
    void Start()
    {
        box = GetComponent<BoxCollider>();
        child_1 = transform.GetChild(0);
        child_2 = transform.GetChild(1);
    }

    protected override void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch.position);    //获取当前触摸位置的世界（3D）坐标，转变为2D坐标

            switch (touch.phase)
            {

                case TouchPhase.Began:
                    if (SetTouchID(touch.fingerId))
                    {
                        FingerID = TouchID;
                        StartPos = touchPos;
                    }
                    break;
                case TouchPhase.Moved:
                    // FingerID >= 0 rules out the int.MinValue reset value, so only the claimed
                    // finger moves the tiles.
                    if (FingerID >= 0 && touch.fingerId == FingerID)
                    {
                        // The distance is measured from the previous frame's point, and StartPos
                        // is moved up after applying it, so each frame adds only the new movement.
                        float distance = touchPos.x - StartPos.x;


                        child_1.localPosition += Vector3.right * distance;
                        child_2.localPosition += Vector3.right * distance;
                        StartPos = touchPos;
                        if(child_1.localPosition.x > 24 || child_1.localPosition.x < -24)
                        {
                            // This reflects child_1 about child_2: with child_1 at 25 and child_2
                            // at 1, child_1 becomes 2*1-25 = -23, on the other side at the same
                            // spacing.
                            child_1.localPosition = new Vector3(2 * child_2.localPosition.x - child_1.localPosition.x, child_1.localPosition.y , child_1.localPosition.z);
                        }

                        if(child_2.localPosition.x > 24 || child_2.localPosition.x < -24)
                        {
                            child_2.localPosition = new Vector3(2 * child_1.localPosition.x - child_2.localPosition.x, child_2.localPosition.y, child_2.localPosition.z);
                        }

                    }
                    break;
                case TouchPhase.Canceled:
                    break;
                case TouchPhase.Ended:
                    if (FingerID == touch.fingerId)
                    {
                        FingerID = TouchID = int.MinValue;
                    }
                    break;
            }
        }
    }
}
