/*
 * Enlarges the object by 20% while the pointer is over it and restores the size on exit, using
 * EventSystem pointer callbacks; a scale of (1, 1, 1) becomes (1.2, 1.2, 1.2).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIChange : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    private SpriteRenderer SpriteRenderer;

    private Vector3 StartScale;

    private void Awake()
    {
        // Captured once, so repeated enter events don't compound the enlargement.
        StartScale = transform.localScale;
    }

    private void Update()
    {
    }

    public void OnPointerExit(PointerEventData data)
    {
        transform.localScale = StartScale;
    }

    public void OnPointerEnter(PointerEventData data)
    {
        transform.localScale = StartScale * 1.2f;
    }
}
