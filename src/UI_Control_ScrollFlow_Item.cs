/*
 * One item in a scroll flow. Init caches the RectTransform, the Image, the parent and the base
 * colour, and must run before Drag. Drag adds to the running value v and asks the parent to map v
 * to the item's x position, alpha and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    private UI_Control_ScrollFlow parent;
    [HideInInspector]
    public RectTransform rect;
    public Image img;
    /// <summary>
    /// Running scroll value, built up by every Drag call and used as the only input to the parent's
    /// mapping functions.
    /// </summary>
    public float v;
    private Vector3 position;
    private Vector3 scale;
    /// <summary>
    /// The last scale returned by the parent, kept public after each Drag.
    /// </summary>
    public float sv;
    private Color color;

    public void Init(UI_Control_ScrollFlow _parent)
    {
        rect = GetComponent<RectTransform>();
        img = GetComponent<Image>();
        parent = _parent;
        color = img.color;
    }

    public void Drag(float value)
    {
        v += value;
        position = rect.localPosition;
        position.x = parent.GetPosition(v);
        rect.localPosition = position;
        // Only alpha comes from the parent; RGB stays as captured in Init.
        color.a = parent.GetApa(v);
        img.color = color;
        sv = parent.GetScale(v);
        scale.x = sv;
        scale.y = sv;
        // The parent's value sets x and y only, so depth scale stays at 1.
        scale.z = 1f;
        rect.localScale = scale;
    }
}
