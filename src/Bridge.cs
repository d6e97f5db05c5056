/*
 * Runs a bridge the car crosses, in two kinds. Both wait until the car's two tires, colliders
 * named Che_3 and Che_4, are inside the trigger, then play the sound once. bridge_t restarts the
 * DOTween animation on child 0. bridge_s stops the car, carries it on child 0 to the far side and
 * hands it back. Leaving the trigger clears the tire flags, and a moment later the bridge is
 * rearmed; for bridge_s, child 0 also moves back to the car's side.
 */
using UnityEngine;
using DG.Tweening;
public class Bridge : MonoBehaviour
{
    public enum bridge
    { 
        bridge_t,//提梁桥
        bridge_s//石拱桥
    }
     public bridge _bridge;
    public Transform Car;
    private MoveCar moveCar;
    private bool isLeft;
    /// <summary>
    /// Set when a crossing starts and cleared in ResetAfterExit only once neither tire is inside,
    /// so the crossing cannot retrigger while the car is still on.
    /// </summary>
    private bool finish;
    private bool tire_L;
    private bool tire_R;
    private AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        moveCar = Car.GetComponent<MoveCar>();
        source = GetComponent<AudioSource>();
    }
    private void OnEnable()
    {
        if (_bridge==bridge.bridge_s)
        {
            // Child 0 waits on the car's side: with the car's x right of the bridge it moves to
            // local 2.61, otherwise to -2.7.
            if (Car.position.x>transform.position.x)
            {
                transform.GetChild(0).DOLocalMoveX(2.61f, 0.3f);
                isLeft = false;
            }
            else
            {
                isLeft = true;
                transform.GetChild(0).DOLocalMoveX(-2.7f, 0.3f);
            }
        }
    }
    /// <summary>
    /// 右前轮胎
    ///    左后轮胎
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Che_3")
        {
            tire_R = true;
        }
        if (collision.name == "Che_4")
        {
            tire_L = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Car" && tire_L && tire_R&&!finish)
        {
            finish = true;
            source.Play();
            if (_bridge==bridge.bridge_t)
            {
                transform.GetChild(0).GetComponent<DOTweenAnimation>().DORestart();
            }
            if (_bridge == bridge.bridge_s)
            {
                moveCar.Speed = 0;
                // Parenting the car to the moving part carries it along. The tween callback then
                // returns it to the root and sets the speed for the direction travelled.
                Car.SetParent(transform.GetChild(0));
                if (isLeft)
                {
                    transform.GetChild(0).DOLocalMoveX(2.61f, 1f).OnComplete(() =>
                     {
                         Car.SetParent(transform.root);
                         moveCar.Speed = 0.18f;
                     });
                }
                else
                {
                    transform.GetChild(0).DOLocalMoveX(-2.7f, 1f).OnComplete(() =>
                    {
                        Car.SetParent(transform.root);
                        moveCar.Speed = 0.16f;
                    });
                }
            }
        }
    }
    public void Finish()
    {
        transform.GetChild(0).localPosition = new Vector2(1.61f, 0.4f);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Che_3")
        {
            tire_R = false;
        }
        if (collision.name == "Che_4")
        {
            tire_L = false;
        }
        Invoke("ResetAfterExit",0.01f);
    }
    private void ResetAfterExit()
    {
        if (!tire_R&&!tire_L)
        {
            finish = false;
        }
        if (_bridge == bridge.bridge_s)
        {
            if (Car.position.x > transform.position.x)
            {
                transform.GetChild(0).DOLocalMoveX(2.61f, 0.3f);
                isLeft = false;
            }
            else
            {
                isLeft = true;
                transform.GetChild(0).DOLocalMoveX(-2.7f, 0.3f);
            }
        }
    }
}
