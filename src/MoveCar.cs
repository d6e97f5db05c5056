/*
 * Moves a car sideways while mouse button 0 is held, toward the half of the screen being pressed.
 * An acceleration factor builds up while the button is held and drains after release, so the car
 * coasts. The wheels spin in step with the movement, smoke shows while pressed, and a DOTween
 * animation on the car pauses during driving. Staying in a trigger named jiasu raises Speed, and
 * leaving it sets slowing so Update lowers Speed again.
 */
using UnityEngine;
using DG.Tweening;

public class MoveCar : MonoBehaviour
{
    public float Speed;//车的速度
    [SerializeField]
    private Transform LeftWheel;//左轮
    [SerializeField]
    private Transform RightWheel;//右轮

    private float width;
    private Rigidbody2D _Rigidbody2D;
    /// <summary>
    /// Ramps up from 0 by deltaTime while pressed and stops growing once it reaches 1, possibly
    /// ending slightly above. After release it falls back to 0, and all movement scales with it.
    /// </summary>
    private float accSpeed;//加速度
    private bool IsMouseUp;
    /// <summary>
    /// Direction of the last press, kept so that the coast after release continues the same way.
    /// </summary>
    private bool Left;
    private bool slowing;
    private GameObject Smoke;
    DG.Tweening.DOTweenAnimation tweenAnimation;
    AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        width = Screen.width;
        _Rigidbody2D = GetComponent<Rigidbody2D>();
        // Children are taken by index: child 3 is the smoke and child 4 is toggled by the jiasu
        // trigger, so the child order in the prefab matters.
        Smoke = transform.GetChild(3).gameObject;
        tweenAnimation = GetComponent<DOTweenAnimation>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        #region 运动控制
        //鼠标左键按下
        if (Input.GetMouseButtonDown(0))
        {
            Smoke.SetActive(true);
        }
        //按下左键
        if (Input.GetMouseButton(0))
        {
            tweenAnimation.DOPause();
            IsMouseUp = false;
            //鼠标按着时间不足1秒
            if (accSpeed < 1)
            {
                //加速度被执行
                accSpeed += Time.deltaTime;
            }

            //鼠标点击坐标大于手机宽度一半的时候
            if (Input.mousePosition.x > width / 2)
            {
                Left = false;
                
                // Moves Speed*accSpeed units per frame; for example, Speed 0.2 at full accSpeed
                // gives 0.2 units each frame. The wheels turn 30 times that amount in degrees.
                transform.Translate(Vector2.right * Speed * accSpeed);
                LeftWheel.Rotate(Vector3.back * Speed*30 * accSpeed);
                RightWheel.Rotate(Vector3.back * Speed * 30 * accSpeed);
            }
            else
            {
                Left = true;
               
                transform.Translate(Vector2.left * Speed * accSpeed);
                LeftWheel.Rotate(Vector3.forward * Speed * 30 * accSpeed);
                RightWheel.Rotate(Vector3.forward * Speed * 30 * accSpeed);
            }

             
        }

        //按下左键抬起
        if (Input.GetMouseButtonUp(0))
        {
            tweenAnimation.DOPlay();
            Smoke.SetActive(false);
            IsMouseUp = true;
        }

        //鼠标抬起
        if (IsMouseUp)
        {
            //减速度运行
            if (accSpeed > 0)
            {
                // Clamped at 0 so the coasting below stops rather than reversing direction.
                accSpeed = Mathf.Max(accSpeed - Time.deltaTime, 0);
            }

            //车左转
            if (Left)
            {
                //模拟摩擦力减慢车在水平的速度
                transform.Translate(Vector2.left * Speed * accSpeed);
                LeftWheel.Rotate(Vector3.forward * Speed * 30 * accSpeed);
                RightWheel.Rotate(Vector3.forward * Speed * 30 * accSpeed);
            }
            else
            {
                transform.Translate(Vector2.right * Speed  * accSpeed);
                LeftWheel.Rotate(Vector3.back * Speed * 30 * accSpeed);
                RightWheel.Rotate(Vector3.back * Speed * 30 * accSpeed);
            }

        }

        // slowing is set on leaving a boost zone. Speed then drains by 1 per second until it is no
        // longer above 0.18.
        if (slowing)
        {
            if (Speed > 0.18f)
            {
                Speed -= Time.deltaTime;
            }
        }
        #endregion
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.name == "jiasu")
        {
            // Raises Speed by deltaTime on each physics step the car stays in the trigger, only
            // while Speed is below 0.26, and clears slowing so Update stops lowering it.
            if (Speed < 0.26f)
            {
                Speed +=Time.deltaTime;
                slowing = false;
                if (!source.isPlaying)
                {
                    source.Play();
                }
                transform.GetChild(4).gameObject.SetActive(true);
            }
            
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "jiasu")
        {
            slowing = true;
            transform.GetChild(4).gameObject.SetActive(false);
        }
    }
}
