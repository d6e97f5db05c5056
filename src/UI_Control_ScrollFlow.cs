using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Carousel of UI_Control_ScrollFlow_Item children. An item's place v along the carousel sets its
/// x, alpha and scale through the curves; set the curves to loop for an endless carousel. A finger
/// dragged across it moves the items.
/// </summary>
public class UI_Control_ScrollFlow : MonoBehaviour, IDragHandler
{
    public AnimationCurve PositionCurve;
    public AnimationCurve ApaCurve;
    public AnimationCurve ScaleCurve;
    UI_Control_ScrollFlow_Item[] items;

    void Start()
    {
        items = GetComponentsInChildren<UI_Control_ScrollFlow_Item>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Init(this);
            items[i].Drag(0);
        }
    }

    /// <summary>
    /// Moves every item along the carousel by value.
    /// </summary>
    public void Drag(float value)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Drag(value);
        }
    }

    /// <summary>
    /// Moves the items by the drag's horizontal distance as a share of the carousel's width.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Drag(eventData.delta.x / ((RectTransform)transform).sizeDelta.x);
    }

    public float GetPosition(float v)
    {
        return PositionCurve.Evaluate(v);
    }

    public float GetApa(float v)
    {
        return ApaCurve.Evaluate(v);
    }

    public float GetScale(float v)
    {
        return ScaleCurve.Evaluate(v);
    }
}
