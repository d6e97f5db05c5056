/*
 * Edge-scrolls the main camera while this object's ModelDrag is being dragged. When the touch
 * point's screen x enters the left or right 20% band, the camera moves sideways, faster the deeper
 * the touch goes into the band. It stops once the view edge reaches MoveCamera's Left or Right
 * limit.
 */
using UnityEngine;

[DisallowMultipleComponent]

public class DragMoveCam : MonoBehaviour
{
    ModelDrag drag;
    Vector2 MousePos;
    float CenterX;
    float left;
    float right;
    MoveCamera moveCamera;
    public bool canMove=true;
    float CamWithHalf;
    void Start()
    {
        drag = GetComponent<ModelDrag>();

       CenterX = Screen.width / 2;
        left = Screen.width * 0.2f;
        right = Screen.width * 0.8f;

        SceneContrl sceneContrl= GameObject.Find("SceneContrl").GetComponent<SceneContrl>();

        moveCamera = sceneContrl.MainCamera.GetComponent<MoveCamera>();
        Camera Cam=sceneContrl.MainCamera.GetComponent<Camera>();
        CamWithHalf = Cam.ViewportToWorldPoint(Vector3.one).x - Cam.transform.position.x;
    }
    void FixedUpdate()
    {
        if (drag && Camera.main != null && drag.isClick&&canMove==true)
        {
            MousePos = Camera.main.WorldToScreenPoint(drag.TouchPOS);

            if (moveCamera.Left < Camera.main.ViewportToWorldPoint(Vector2.zero).x )
            {
                if (MousePos.x < left )

                {
                    // Example: on a 1000-pixel screen, left is 200 and CenterX is 500, so a touch
                    // at x 100 moves the camera (100/500)/1.1, about 0.18 units per fixed step.
                    Camera.main.transform.position += Vector3.left * ((left - MousePos.x) / CenterX)/1.1f;
                }
            }

            if (moveCamera.Right > Camera.main.ViewportToWorldPoint(Vector2.one).x)
            {
                if (MousePos.x > right )
                {
                    Camera.main.transform.position += Vector3.right * ((MousePos.x - right) / CenterX) / 1.1f;
                }
            }

        }
    }
}
