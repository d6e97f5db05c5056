/*
 * Animates a dragged character and cycles its facial sprites. While ModelDrag reports a click,
 * each frame's horizontal touch movement tilts both hands and both legs around z, and releasing
 * the finger resets them. The head child tou blinks at a fixed interval and can show an eat face
 * for 1.3 s or a smile. A sleep state keeps the closed-eye sprite until _Awake is called.
 */
using UnityEngine;
using Util;
using UnityEngine.UI;
[DisallowMultipleComponent]
public class character : MonoBehaviour
{
    private ModelDrag drag;
    public bool isclick;
    public int FingerID;
    Vector2 LastPos;
    Vector2 NowPos;
    float moveLength;
    private Transform LeftHand;
    private Transform RightHand;
    private Transform LeftLeg;
    private Transform RightLeg;
    [SerializeField]
    Sprite smile;
    [SerializeField]
    Sprite eat;
    [SerializeField]
    Sprite blink;
    [SerializeField]
    Sprite general;
    SpriteRenderer Head;
    float time;
    float nowTime;
    public bool isSleep;
    void Awake()
    {
        Head = transform.Find("tou").GetComponent<SpriteRenderer>();
       // Whatever sprite tou starts with becomes the neutral face, replacing the serialized
       // general value.
       general = Head.sprite;
    }
    // Start is called before the first frame update
    void Start()
    {

        drag = GetComponent<ModelDrag>();
        LeftHand = transform.Find("zuoshou");
        RightHand = transform.Find("youshou");
        LeftLeg = transform.Find("zuotui");
        RightLeg = transform.Find("youtui");
        if (Head==null)
        {
            Debug.LogError(name+"找不到头");
        }
        // The integer Range overload yields 7 to 10, and the value is picked once, so this
        // character always blinks at that same interval.
        time = UnityEngine.Random.Range(7, 11);
    }

    // Update is called once per frame
    void Update()
    {
        // Latches onto the finger that started the drag, so later frames track only that finger.
        if (drag.isClick && !isclick)
        {
            FingerID = drag.FingerID;
            isclick = true;
            LastPos = CommonUtil.TouchPosition(FingerID);
        }
        if (isclick)
        {
            NowPos = CommonUtil.TouchPosition(FingerID);
             // Example: a frame where the finger moves 10 units right gives each limb a z rotation
             // of -4 degrees. Because the delta is per frame, the limbs return to 0 as soon as the
             // finger holds still.
             moveLength = NowPos.x - LastPos.x;
             LeftHand.localEulerAngles = -Vector3.forward * moveLength * 0.4f;
             LeftLeg.localEulerAngles = -Vector3.forward * moveLength * 0.4f;
             RightHand.localEulerAngles = -Vector3.forward * moveLength * 0.4f;
             RightLeg.localEulerAngles = -Vector3.forward * moveLength * 0.4f;
             LastPos = NowPos;
        }
        // When the helper reports state 4 for the tracked finger, the limbs reset and FingerID is
        // parked at int.MinValue until the next drag.
        if (CommonUtil.TouchState(FingerID) == 4)
        {
            LeftHand.localEulerAngles = -Vector3.zero;
            LeftLeg.localEulerAngles = -Vector3.zero;
            RightHand.localEulerAngles = -Vector3.zero;
            RightLeg.localEulerAngles = -Vector3.zero;
            isclick = false;
            FingerID = int.MinValue;
        }
        nowTime += Time.deltaTime;
        if (nowTime >= time)
        {
            BlinKFace();
            nowTime = 0;
        }
    }

    public void EatFace()
    {
        Head.sprite = eat;
        Invoke("GeneralFace", 1.3f);

    }
    public void SmileFace()
    {
        Head.sprite = smile;
    }
    public void BlinKFace()
    {
        // Blinks only from the neutral face, so eat and smile faces are not interrupted, and a
        // sleeping character does not blink.
        if (Head.sprite==general&&!isSleep)
        {
            Head.sprite = blink;
            Invoke("GeneralFace", 0.1f);
        }
    }
    /// <summary>
    /// Called by name through Invoke after a blink or an eat face; while asleep it keeps the
    /// closed-eye sprite instead of the neutral face.
    /// </summary>
    public void GeneralFace()
    {
        if (!isSleep)
        {
            Head.sprite = general;
        }
        else
        {
            Head.sprite = blink;
        }
    }
    /// <summary>
    /// Uses the blink sprite as the closed-eye face for as long as isSleep stays true.
    /// </summary>
    public void Sleep()
    {
        Head.sprite = blink;
        isSleep = true;
    }
    public void _Awake()
    {
        isSleep = false;
        GeneralFace();
    }
}
