/*
 * A feed machine that spawns a feed item under each new touch that lands on it. A Began touch is
 * raycast with 3D physics from the main camera. If it hits this object and SetTouchID accepts the
 * finger, a Prefab copy gets the feed sprite and a Forage tied to this machine and the "eat"
 * particle, and is handed to that finger.
 */
using UnityEngine;
/// <summary>
/// 挂载在饲料机上的
/// </summary>
public class MakeForage : TouchFrame
{
    BoxCollider box;

    private int FingerID;

    public Sprite sprite;

    public GameObject Prefab;

    [Header("几个可以吃草的动物")]
    public OrderContrl[] AnimalsOrders;

    private ParticleSystem particle;

    private AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        box = GetComponent<BoxCollider>();
        // Needs a GameObject named eat with a ParticleSystem in the scene, or this line throws.
        particle = GameObject.Find("eat").GetComponent<ParticleSystem>();    
    }

  
    // Update is called once per frame
    protected override void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {

            Touch touch = Input.GetTouch(i);
            TouchPhase phase = touch.phase;
            switch (phase)
            {
                case TouchPhase.Began:
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject== gameObject)
                        {
                            if (SetTouchID(Input.GetTouch(i).fingerId))
                            {
                                FingerID = Input.GetTouch(i).fingerId;
                                GameObject obj = GameObject.Instantiate(Prefab, new Vector2(hit.point.x, hit.point.y), transform.rotation, transform.root);
                                OrderContrl order = obj.GetComponent<OrderContrl>();
                                DragMoveCam dragMove = obj.GetComponent<DragMoveCam>();
                                
                                // Camera dragging stays off until the item's first drag event.
                                dragMove.canMove = false;
                                order.drag.DragEvent.AddListener(() =>
                                {
                                    dragMove.canMove = true;
                                });
                                order.Sr.sprite = sprite;
                                order.FitBox();
                                obj.AddComponent<Forage>().SetOrder(order,this, particle);
                                obj.layer = 9;
                                // Both get the same finger id, so the touch that pressed the
                                // machine goes on to drag the new item.
                                order.drag.FingerID=order.drag.TouchID = FingerID;
                                order.drag.isClick = true;
                            }
                        }
                    }
                    break;
            }
        }
    }
}
