/*
 * This lets a dragged piece join the train under the root's "car" transform. On drag start it
 * records the last car's bounds. On drag end, if this sprite's right bounds point is within 1.5
 * units of that car's left bounds point, the piece becomes a child of the train. It then disables
 * its OrderContrl, stops its tweens, moves itself and its descendants to layer 0, and after 0.1 s
 * slides into its slot and resizes the train's collider. Drag, sprite, sorting and box all come
 * from the OrderContrl on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Util;

public class FarmlabdCar : MonoBehaviour
{
    Transform Car;
    Bounds lastCarBounds;
    OrderContrl Myself;
    void Start()
    {
        Car = transform.root.Find("car");
        // The bounds are measured again at every drag start, so the target is always the car that
        // is last at that moment.
        MeasureLastCar();
        Myself = GetComponent<OrderContrl>();
        Myself.drag.BeginEvent.AddListener(MeasureLastCar);
        Myself.drag.OverEvent.AddListener(TryJoinTrain);
    }

 


    void Update()
    {
       
    }

    void MeasureLastCar()
    {
        // The last child of Car is the rear car, so Car needs at least one child.
        lastCarBounds = Car.GetChild(Car.childCount - 1).GetComponent<SpriteRenderer>().bounds;
    }
    void TryJoinTrain()
    {
        if (Vector2.Distance(Myself.GetBoundsRightPoint(Myself.Sr.bounds), Myself.GetBoundsLeftPoint(lastCarBounds)) < 1.5f)
        {
            AudionManager.GetInstance().GetSoundPoolList()[3] .Play();
            Myself.enabled = false;
            Myself.KillDotween();
            transform.SetParent(Car);
            Myself.sorting.sortingOrder = 0;
            Invoke("SeatInTrain", 0.1f);
            List<GameObject> descendants = new List<GameObject>();
            CommonUtil.FindChild(transform, descendants);
            // Layer 0 is Unity's Default layer. It is applied to the piece and to every descendant
            // gathered by CommonUtil.FindChild.
            gameObject.layer = 0;
            for (int i = 0; i < descendants.Count; i++)
            {
                descendants[i].layer = 0;
            }
        }
    }
    void SeatInTrain()
    {
        // The first five children of Car are not slots. The first joined piece, at sibling index
        // 5, gets slot 0.
        int slot = transform.GetSiblingIndex()-5;
        BoxCollider 吃朋友用 = transform.parent.GetComponent<BoxCollider>();
        // Slots 0 to 2 widen the parent's BoxCollider: width goes 7.60, then 10.87, then 14.28,
        // while the center shifts left. Later slots leave it unchanged.
        switch (slot)
        {
            case 0:
                吃朋友用.center = new Vector3(-0.4286919f, 1.021914f, 1);
                吃朋友用.size = new Vector3(7.599556f, 4.211729f, 0.2f);
                break;
            case 1:
                吃朋友用.center = new Vector3(-2.063502f, 1.021914f, 1);
                吃朋友用.size = new Vector3(10.86918f, 4.211729f, 0.2f);
                break;
            case 2:
                吃朋友用.center = new Vector3(-3.767017f, 1.021914f, 1);
                吃朋友用.size = new Vector3(14.27621f, 4.211729f, 0.2f);
                break;
            default:
                break;
        }
      // Each car sits 3.319 units further left, e.g. slot = 2 gives x = -2.42 - 6.638 = -9.058.
      transform.DOLocalMove(new Vector3(-2.42f-slot*3.319f, 0.2982359f, 0), 0.6f).OnComplete(()=> {
          // Eight children means three pieces have joined. With 3 Yoyo loops the train ends at x =
          // 30, then returns to x = 25.10699.
          if(Car.childCount==8)
          {
              Car.DOLocalMoveX(30, 1).SetLoops(3, LoopType.Yoyo).OnComplete(()=> { Car.DOLocalMoveX(25.10699f, 1f); });
          }
            });
        Myself.box.enabled = false;
    }
}
