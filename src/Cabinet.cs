/*
 * Toggles a cabinet on each tap: odd taps open it by enabling the child colliders and showing door
 * sprites 0 and 1, and even taps close it by disabling those colliders and showing sprites 2 and
 * 3. The first two children must carry the left and right door SpriteRenderers, and Doors needs at
 * least four sprites.
 */
using UnityEngine;
using UnityEngine.Events;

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
        Left = transform.GetChild(0).GetComponent<SpriteRenderer>();
        Right = transform.GetChild(1).GetComponent<SpriteRenderer>();
        button = GetComponent<ModelButton>();
        if (button)
        {
            button.MyOnClick.AddListener(new UnityAction(OnClick));
        }
        // The 2D colliders are cached once here, while the 3D ones are looked up on every toggle;
        // unlike the 3D loops, the 2D loops do not skip a collider on the cabinet itself.
        box2des = transform.GetComponentsInChildren<BoxCollider2D>();
    }

    private void OnClick()
    {
        ClickCount++;
        // Parity of the running count: tap 1 opens, tap 2 closes, tap 3 opens again.
        if (ClickCount % 2 == 1)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    private void Open()
    {
        BoxCollider[] componentsInChildren = transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            // GetComponentsInChildren also returns the cabinet's own collider, so this check
            // leaves that collider's state unchanged.
            if (componentsInChildren[i].transform != transform)
            {
                componentsInChildren[i].enabled = true;
            }
        }
        for (int i = 0; i < box2des.Length; i++)
        {
            box2des[i].enabled = true;
        }
        Left.sprite = Doors[0];
        Right.sprite = Doors[1];
    }

    private void Close()
    {
        BoxCollider[] componentsInChildren = transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i].transform != transform)
            {
                componentsInChildren[i].enabled = false;
            }
        }
        for (int i = 0; i < box2des.Length; i++)
        {
            box2des[i].enabled = false;
        }
        Left.sprite = Doors[2];
        Right.sprite = Doors[3];
    }
}
