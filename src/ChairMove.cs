/*
 * Drags a chair sideways with one finger. A touch that begins on the chair's 3D collider and is
 * accepted by SetTouchID claims the chair, sets the ModelDrag.haveClick flag and plays the sound.
 * Moves by that finger set the world x, clamped to MinValue..MaxValue, and the Ended phase
 * releases the claim.
 */
using UnityEngine;

public class ChairMove : TouchFrame
{
    /// <summary>
    /// int.MinValue serves as the "no finger" marker, matched by no real touch.
    /// </summary>
    private int fingerId = int.MinValue;

    public float MinValue = 2f;

    public float MaxValue = 8f;

    public AudioSource Source;

    protected override void Update()
    {
        if (Camera.main != null)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit raycastHit;
                if (Physics.Raycast(ray, out raycastHit))
                {
                    if (raycastHit.collider.gameObject == gameObject && touch.phase == TouchPhase.Began && SetTouchID(touch.fingerId))
                    {
                        ModelDrag.haveClick = true;
                        fingerId = touch.fingerId;
                        if (Source != null)
                        {
                            Source.Play();
                        }
                    }
                }
                if (touch.phase == TouchPhase.Moved && touch.fingerId == fingerId)
                {
                    float x = Camera.main.ScreenToWorldPoint(touch.position).x;
                    // Only x follows the finger: a world x of 9.3 clamps to 8 and 1.5 clamps to 2,
                    // with the defaults.
                    transform.position = new Vector3(Mathf.Clamp(x, MinValue, MaxValue), transform.position.y, transform.position.z);
                }
                if (touch.phase == TouchPhase.Ended && touch.fingerId == fingerId)
                {
                    fingerId = int.MinValue;
                    // TouchID, inherited from TouchFrame, is cleared together with the local id so
                    // that SetTouchID can accept a new finger.
                    TouchID = int.MinValue;
                    ModelDrag.haveClick = false;
                }
            }
        }
    }
}
