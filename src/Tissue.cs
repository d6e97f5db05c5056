/*
 * A tissue that dries two water puddles under the faucets. Start finds the puddles by fixed paths
 * under the root and caches their renderer bounds. Every ModelDrag drag event tests the tissue's
 * collider against each puddle through OrderContrl.Intersects and fades any puddle it touches to
 * transparent over 1 s.
 */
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
        MyOrder = GetComponent<OrderContrl>();
        waterlogging2 = transform.root.Find("water_faucet2/feng_wu_40 (1)");
        waterlogging1 = transform.root.Find("water_faucet/feng_wu_40");
        Sr1 = waterlogging1.GetComponent<SpriteRenderer>();
        Sr2 = waterlogging2.GetComponent<SpriteRenderer>();
        // The bounds are snapshots taken in Start, so the tests use the puddles' extents from that
        // moment.
        bounds1 = Sr1.bounds;
        bounds2 = Sr2.bounds;
        GetComponent<ModelDrag>().DragEvent.AddListener(new UnityEngine.Events.UnityAction(Drying));
    }

    private void Update()
    {
    }

    private void Drying()
    {
        Debug.Log("该方法已经执行！");
        if (MyOrder.Intersects(MyOrder.box.bounds, bounds1, transform, waterlogging1))
        {
            Debug.Log("已经触发");
            // Runs on every drag event while the tissue overlaps, starting a new fade tween each
            // time.
            Sr1.DOFade(0f, 1f);
        }
        if (MyOrder.Intersects(MyOrder.box.bounds, bounds2, transform, waterlogging2))
        {
            Sr2.DOFade(0f, 1f);
        }
    }
}
