using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Touch drag for a scene object. A finger that begins on box and wins SetTouchID starts the drag;
/// the object follows it while Canmove, and lifting the finger ends it. Another script can hand a
/// finger over by setting TouchID, FingerID and isClick itself.
/// </summary>
public class ModelDrag : TouchFrame
{
    [Header("手指按下")]
    public UnityEvent BeginEvent = new UnityEvent();
    [Header("拖拽中，每帧")]
    public UnityEvent DragEvent = new UnityEvent();
    [Header("手指抬起")]
    public UnityEvent OverEvent = new UnityEvent();

    /// <summary>
    /// Being dragged. ScrollItem clears it while the item only scrolls the tray.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Whether the drag moves the object.
    /// </summary>
    public bool Canmove = true;
    public BoxCollider box;
    /// <summary>
    /// World point of the dragging finger.
    /// </summary>
    public Vector3 TouchPOS;
    public int FingerID = int.MinValue;
    /// <summary>
    /// A finger is held on some dragged object, so the camera does not pan.
    /// </summary>
    public static bool haveClick;

    void Awake()
    {
        if (box == null)
            box = GetComponent<BoxCollider>();
    }

    protected override void Update()
    {
        if (Camera.main == null)
            return;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (FingerID >= 0 && touch.fingerId == FingerID)
            {
                TouchPOS = Camera.main.ScreenToWorldPoint(touch.position);
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Release();
                    OverEvent.Invoke();
                    return;
                }
                haveClick = true;
                // Every frame the finger is held, moving or not, as the camera may pan under it.
                if (Canmove)
                    transform.position = new Vector3(TouchPOS.x, TouchPOS.y, transform.position.z);
                DragEvent.Invoke();
            }
            else if (FingerID < 0 && touch.phase == TouchPhase.Began && box != null)
            {
                RaycastHit hit;
                // Only the nearest collider counts, so a covered object is not picked up.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit) && hit.collider == box
                    && SetTouchID(touch.fingerId))
                {
                    FingerID = touch.fingerId;
                    TouchPOS = Camera.main.ScreenToWorldPoint(touch.position);
                    isClick = true;
                    haveClick = true;
                    BeginEvent.Invoke();
                }
            }
        }
    }

    void OnDisable()
    {
        // A drag cut off by hiding the object must not keep the camera locked.
        if (FingerID >= 0)
            Release();
    }

    void Release()
    {
        FingerID = TouchID = int.MinValue;
        isClick = false;
        haveClick = false;
    }
}
