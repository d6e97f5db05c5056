using UnityEngine;
using UnityEngine.EventSystems;

public class UIChange : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    private SpriteRenderer SpriteRenderer;

    private Vector3 StartScale;

    private void Awake()
    {
        this.StartScale = base.transform.localScale;
    }

    private void Update()
    {
    }

    public void OnPointerExit(PointerEventData data)
    {
        base.transform.localScale = this.StartScale;
    }

    /// <summary>
    /// Scales from the size captured in Awake, so repeated enters stay at 1.2 times that size and
    /// never compound.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        base.transform.localScale = this.StartScale * 1.2f;
    }
}
