using System;
using UnityEngine;

/// <summary>
/// A touch that begins on this hanger hands its first child whose name contains "yi" to that finger
/// as a ModelDrag drag.
/// </summary>
public class HangerOrModel : MonoBehaviour
{
    private BoxCollider box;

    private int BeginCount;

    private int EndCount;

    private void Start()
    {
        this.box = base.GetComponent<BoxCollider>();
    }

    private void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Transform transform = this.Cloth();
                if (transform != null)
                {
                    // The layer changes as soon as such a child exists, even when the touch misses
                    // the hanger.
                    transform.gameObject.layer = 9;
                    ModelDrag component = transform.GetComponent<ModelDrag>();
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    RaycastHit raycastHit = default(RaycastHit);
                    if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject == base.gameObject)
                    {
                        transform.gameObject.SetActive(true);
                        // Reparenting to the root removes the cloth from this hanger, so the next
                        // touch finds the next matching child.
                        transform.SetParent(base.transform.root);
                        OrderContrl component2 = transform.GetComponent<OrderContrl>();
                        if (component2 != null && component2.sprites.Length > 1)
                        {
                            component2.Sr.sprite = component2.sprites[1];
                        }
                        // Runs after the reparent, so the taken cloth keeps its colour while every
                        // sprite still under the hanger turns transparent.
                        this.Clear();
                        if (component.SetTouchID(Input.GetTouch(i).fingerId))
                        {
                            component.isClick = true;
                            component.BeginEvent.Invoke();
                            component.FingerID = Input.GetTouch(i).fingerId;
                        }
                    }
                }
            }
        }
    }

    private void Clear()
    {
        SpriteRenderer[] componentsInChildren = base.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer spriteRenderer in componentsInChildren)
        {
            spriteRenderer.color = Color.clear;
        }
    }

    private Transform Cloth()
    {
        for (int i = 0; i < base.transform.childCount; i++)
        {
            Transform child = base.transform.GetChild(i);
            if (child.name.Contains("yi"))
            {
                return child;
            }
        }
        return null;
    }
}
