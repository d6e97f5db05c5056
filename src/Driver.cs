/*
 * A draggable driver figure that starts the car. Dropping it within 1.5 units of Car seats it: a
 * sound plays, Car's third child is shown, MoveCar is enabled and the figure hides itself. A drop
 * farther away sends it back to where it started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Driver : MonoBehaviour
{
    public Transform Car;
    private MoveCar moveCar;
    private ModelDrag drag;
    private Vector2 StartPos;
    public GameObject shouzhi;
    // Start is called before the first frame update
    public Button button;
    void Start()
    {
        drag = GetComponent<ModelDrag>();
        moveCar = Car.GetComponent<MoveCar>();
        // Both listeners run on each drop, in the order added, and SeatAndEnableButton also
        // enables button.
        drag.OverEvent.AddListener(SeatAndEnableButton);
        drag.OverEvent.AddListener(overevent);
        StartPos = transform.position;
    }

    private void SeatAndEnableButton()
    {
        if (Vector2.Distance(transform.position, Car.position) < 1.5f)
        {
            AudionManager.GetInstance().PlaySound(21);
            Car.GetChild(2).gameObject.SetActive(true);
            moveCar.enabled = true;
            gameObject.SetActive(false);
            button.enabled = true;
        }
    }


    /// <summary>
    /// 由时间动画按钮点击结束后调用
    /// </summary>
    public void openMoveCar()
    {
        // An inactive driver means it is seated, so only then is the car allowed to move again.
        if (!gameObject.activeSelf)
        {
            moveCar.enabled = true;
        }
    }

    public void overevent()
    {
        if (Vector2.Distance(transform.position, Car.position) < 1.5f)
        {
            AudionManager.GetInstance().PlaySound(21);
            Car.GetChild(2).gameObject.SetActive(true);
            moveCar.enabled = true;
            gameObject.SetActive(false);
            shouzhi.SetActive(false);
        }
        else
        {
            transform.position = StartPos;
        }
    }
}
