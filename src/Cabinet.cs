using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Expects door renderers on children 0 and 1, and four Doors sprites: 0 and 1 open, 2 and 3
/// closed.
/// </summary>
public class Cabinet : MonoBehaviour
{
    private SpriteRenderer Left;
    private SpriteRenderer Right;

    [SerializeField]
    private Sprite[] Doors;

    private int ClickCount;

    private ModelButton button;

    private BoxCollider2D[] box2des;

    private void Start()
    {
        this.Left = base.transform.GetChild(0).GetComponent<SpriteRenderer>();
        this.Right = base.transform.GetChild(1).GetComponent<SpriteRenderer>();
        this.button = base.GetComponent<ModelButton>();
        if (this.button)
        {
            this.button.MyOnClick.AddListener(new UnityAction(this.OnClick));
        }
        this.box2des = base.transform.GetComponentsInChildren<BoxCollider2D>();
    }

    private void OnClick()
    {
        // Odd counts open and even counts close, so the first click always opens.
        this.ClickCount++;
        if (this.ClickCount % 2 == 1)
        {
            this.Open();
        }
        else
        {
            this.Close();
        }
    }

    private void Open()
    {
        BoxCollider[] componentsInChildren = base.transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            // The cabinet's own 3D collider is skipped so it keeps receiving clicks. Only child
            // colliders follow the doors.
            if (componentsInChildren[i].transform != base.transform)
            {
                componentsInChildren[i].enabled = true;
            }
        }
        for (int i = 0; i < this.box2des.Length; i++)
        {
            this.box2des[i].enabled = true;
        }
        this.Left.sprite = this.Doors[0];
        this.Right.sprite = this.Doors[1];
    }

    private void Close()
    {
        BoxCollider[] componentsInChildren = base.transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i].transform != base.transform)
            {
                componentsInChildren[i].enabled = false;
            }
        }
        for (int i = 0; i < this.box2des.Length; i++)
        {
            this.box2des[i].enabled = false;
        }
        this.Left.sprite = this.Doors[2];
        this.Right.sprite = this.Doors[3];
    }
}
