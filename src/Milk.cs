/*
 * A milk container that passes itself to the PourTheMilk on root child "majiu_wu_16" on each drag
 * event. On drop it rotates its child 0 back to zero over 0.3 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class Milk : MonoBehaviour
{
    private OrderContrl Myself;
    private PourTheMilk pourmilk;
    // Start is called before the first frame update
    void Start()
    {
        Myself = GetComponent<OrderContrl>();
        pourmilk = transform.root.Find("majiu_wu_16").GetComponent<PourTheMilk>();
        Myself.drag.DragEvent.AddListener(() =>
        {
            pourmilk.PourMilk(Myself);
        });
        Myself.drag.OverEvent.AddListener(() =>
        {
            Myself.GetChild(0).DORotate(Vector3.zero, 0.3f);
        });
    }
}
