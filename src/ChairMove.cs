using UnityEngine;

public class ChairMove : TouchFrame
{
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
                RaycastHit raycastHit = default(RaycastHit);
                if (Physics.Raycast(ray, out raycastHit))
                {
                    // Claims the finger only on a Began touch that hits this chair, and only if
                    // SetTouchID returns true.
                    if (raycastHit.collider.gameObject == base.gameObject && touch.phase == TouchPhase.Began && SetTouchID(touch.fingerId))
                    {
                        ModelDrag.haveClick = true;
                        this.fingerId = touch.fingerId;
                        if (this.Source != null)
                        {
                            this.Source.Play();
                        }
                    }
                }
                if (touch.phase == TouchPhase.Moved && touch.fingerId == this.fingerId)
                {
                    // Follows only the touch's world x, clamped to MinValue..MaxValue (2 to 8 by
                    // default), and keeps y and z.
                    float x = Camera.main.ScreenToWorldPoint(touch.position).x;
                    base.transform.position = new Vector3(Mathf.Clamp(x, this.MinValue, this.MaxValue), base.transform.position.y, base.transform.position.z);
                }
                if (touch.phase == TouchPhase.Ended && touch.fingerId == this.fingerId)
                {
                    // int.MinValue marks no owning finger. Clearing TouchID as well lets the chair
                    // be claimed again.
                    this.fingerId = int.MinValue;
                    this.TouchID = int.MinValue;
                    ModelDrag.haveClick = false;
                }
            }
        }
    }
}
