using UnityEngine;
using UnityEngine.UI;

public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    private UI_Control_ScrollFlow parent;
    [HideInInspector]
    public RectTransform rect;
    public Image img;
    public float v;
    private Vector3 p;
    private Vector3 s;
    public float sv;
    private Color color;

    /// <summary>
    /// Must run before Drag. It caches the image's starting colour so that Drag only ever replaces
    /// its alpha.
    /// </summary>
    public void Init(UI_Control_ScrollFlow _parent)
    {
        this.rect = base.GetComponent<RectTransform>();
        this.img = base.GetComponent<Image>();
        this.parent = _parent;
        this.color = this.img.color;
    }

    /// <summary>
    /// Adds the offset to v, then rebuilds x, alpha and uniform scale from v alone, so the parent's
    /// curves set the item's look.
    /// </summary>
    public void Drag(float value)
    {
        this.v += value;
        this.p = this.rect.localPosition;
        this.p.x = this.parent.GetPosition(this.v);
        this.rect.localPosition = this.p;
        this.color.a = this.parent.GetApa(this.v);
        this.img.color = this.color;
        this.sv = this.parent.GetScale(this.v);
        this.s.x = this.sv;
        this.s.y = this.sv;
        this.s.z = 1f;
        this.rect.localScale = this.s;
    }
}
