using DG.Tweening;
using UnityEngine;

public class Tissue : MonoBehaviour
{
    private Transform waterlogging1;

    private Transform waterlogging2;

    private OrderContrl MyOrder;

    private Bounds bounds1;

    private Bounds bounds2;

    private SpriteRenderer Sr1;

    private SpriteRenderer Sr2;

    private void Start()
    {
        this.MyOrder = base.GetComponent<OrderContrl>();
        this.waterlogging2 = base.transform.root.Find("water_faucet2/feng_wu_40 (1)");
        this.waterlogging1 = base.transform.root.Find("water_faucet/feng_wu_40");
        this.Sr1 = this.waterlogging1.GetComponent<SpriteRenderer>();
        this.Sr2 = this.waterlogging2.GetComponent<SpriteRenderer>();
        // Puddle bounds are cached once here, so later moves of the puddles don't change the
        // overlap test.
        this.bounds1 = this.Sr1.bounds;
        this.bounds2 = this.Sr2.bounds;
        base.GetComponent<ModelDrag>().DragEvent.AddListener(new UnityEngine.Events.UnityAction(this.Drying));
    }

    private void Update()
    {
    }

    /// <summary>
    /// Runs on every drag event. Each puddle the tissue overlaps fades to transparent over 1 s,
    /// independently of the other.
    /// </summary>
    private void Drying()
    {
        Debug.Log("该方法已经执行！");
        if (this.MyOrder.Intersects(this.MyOrder.box.bounds, this.bounds1, base.transform, this.waterlogging1))
        {
            Debug.Log("已经触发");
            this.Sr1.DOFade(0f, 1f);
        }
        if (this.MyOrder.Intersects(this.MyOrder.box.bounds, this.bounds2, base.transform, this.waterlogging2))
        {
            this.Sr2.DOFade(0f, 1f);
        }
    }
}
