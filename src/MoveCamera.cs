/*
 * Pans this object along x with horizontal touch drags and keeps it within bounds set by Left,
 * Right and the main camera's visible width. Touches are converted through the UICamera when one
 * exists, or else the main camera. _Init turns the viewport edges into the object limits Min and
 * Max. LateUpdate does nothing while ModelDrag.haveClick is set. It tracks one finger from Began,
 * moves on Moved or Stationary, and on Ended can tween back inside the bounds when UseSpring is
 * on.
 */
using DG.Tweening;
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve DragCurve = AnimationCurve.Linear(0, 1, 1, 0);

    Vector2 MouseDownPos;

    public int FingerID = int.MinValue;

    Vector2 MousePos; //当前手指位置

    Transform MainCamTf;

    public float sensitivityAmt = 1f;  //拖动视角的灵敏度

    Camera TouchCamera;

    public float ToleranceValue;

    [SerializeField]
    private bool UseSpring;

    [SerializeField]
    private SpriteRenderer Ban_Sr;

    public float Left, Right;
    Vector2 ViewLeft, ViewRight;
    float Min, Max;

    void Start()
    {
        MainCamTf = Camera.main.transform;

        // GameObject.Find only sees active objects, so an inactive UICamera falls back to the main
        // camera.
        TouchCamera = GameObject.Find("UICamera") == null ? Camera.main : GameObject.Find("UICamera").GetComponent<Camera>();
        _Init();
    }

    public void _Init()
    {
        ViewLeft = Camera.main.ViewportToWorldPoint(Vector3.zero);
        ViewRight = Camera.main.ViewportToWorldPoint(Vector3.one);


        // Min and Max are the object positions at which the view's left or right edge reaches Left
        // or Right: if the view's left edge is 5 units left of the object and Left is -10, Min is
        // -10-(-5) = -5. They are computed only here, so _Init must run again if the camera size
        // or the bounds change.
        Min = Left - (ViewLeft.x - transform.position.x);
        Max = Right - (ViewRight.x - transform.position.x);
    }

    void LateUpdate()
    {
        if (!ModelDrag.haveClick)
        {
            ViewLeft = Camera.main.ViewportToWorldPoint(Vector3.zero);
            ViewRight = Camera.main.ViewportToWorldPoint(Vector3.one);
            if (true)
            {
                var pos = transform.position;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Each Began touch takes over FingerID, so the last finger to touch down in
                    // the list drives the drag.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        MouseDownPos = TouchCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
                        Vector2 pos1 = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                        FingerID = Input.GetTouch(i).fingerId;
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        if (Input.GetTouch(i).fingerId == FingerID)
                        {
                            var newPos = transform.position;
                            MousePos = TouchCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
                            if (UseSpring)
                            {
                                // With UseSpring, once the view is already past the tolerance band
                                // on either side, newPos stays at the current position and this
                                // drag step is dropped.
                                if ((ViewRight.x <= Right + ToleranceValue) && (ViewLeft.x >= Left - ToleranceValue))
                                {
                                    if (ViewRight.x > Right)
                                    {
                                        // Inside the band the finger delta is scaled by DragCurve
                                        // at the overshoot fraction: 0.5 units past Right with
                                        // ToleranceValue 2 samples 0.25, which the default linear
                                        // curve from 1 to 0 maps to 0.75.
                                        newPos = Vector3.left * (MousePos.x - MouseDownPos.x) * sensitivityAmt * GetCurve(DragCurve, (ViewRight.x - Right) / ToleranceValue) + transform.position;
                                    }
                                    else if (ViewLeft.x < Left)
                                    {
                                        newPos = Vector3.left * (MousePos.x - MouseDownPos.x) * sensitivityAmt * GetCurve(DragCurve, (Left - ViewLeft.x) / ToleranceValue) + transform.position;
                                    }
                                    else
                                    {
                                        newPos = Vector3.left * (MousePos.x - MouseDownPos.x) * sensitivityAmt + transform.position;
                                    }
                                }
                            }
                            else
                            {
                                newPos = Vector3.left * (MousePos.x - MouseDownPos.x) * sensitivityAmt + transform.position;
                            }

                            // The limit is the tolerance band around Min and Max, held 0.01 inside
                            // its edges; a ToleranceValue of 0 would therefore clamp to Min+0.01
                            // and Max-0.01.
                            newPos.x = Mathf.Clamp(newPos.x, Min - ToleranceValue + 0.01f, Max + ToleranceValue - 0.01f);

                            transform.position = newPos;

                            // Moving the reference point up to the current touch means the next
                            // frame applies only new movement.
                            MouseDownPos = MousePos;
                        }
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        if (Input.GetTouch(i).fingerId == FingerID)
                        {
                            FingerID = int.MinValue;
                            if (UseSpring)
                            {
                                // On release, an overshoot tweens back to Max or Min over
                                // overshoot/8 seconds, so 1.6 units past Right takes 0.2 seconds.
                                if (ViewRight.x > Right)
                                {
                                    transform.DOMoveX(Max, (ViewRight.x - Right) / 8f);
                                }
                                else if (ViewLeft.x < Left)
                                {
                                    transform.DOMoveX(Min, (Left - ViewLeft.x) / 8f);
                                }
                            }
                        }
                    }
                }

            }
        }
    }

    private float GetCurve(AnimationCurve curve, float time)
    {
        return curve.Evaluate(time);
    }

}
