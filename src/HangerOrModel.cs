/*
 * Lets the player pull a garment off this hanger or model. On every touch that begins, it finds
 * the first child whose name contains "yi". If the touch ray hits this object, the garment is
 * activated, moved under the scene root and switched to its second sprite, and the hanger's
 * sprites are made transparent. Its ModelDrag is then claimed for that finger, so dragging
 * continues from the same touch.
 */
using System;
using UnityEngine;

public class HangerOrModel : MonoBehaviour
{
    private BoxCollider box;

    private int BeginCount;

    private int EndCount;

    private void Start()
    {
        box = GetComponent<BoxCollider>();
    }

    private void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Transform cloth = Cloth();
                if (cloth != null)
                {
                    // The layer is set to 9 as soon as a garment child exists, before the hit
                    // test, so any touch that begins changes it.
                    cloth.gameObject.layer = 9;
                    ModelDrag drag = cloth.GetComponent<ModelDrag>();
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    RaycastHit raycastHit;
                    if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject == gameObject)
                    {
                        cloth.gameObject.SetActive(true);
                        // Reparenting removes the garment from this transform, so the next Cloth()
                        // call finds the next "yi" child or null, and each garment is pulled off
                        // only once.
                        cloth.SetParent(transform.root);
                        OrderContrl order = cloth.GetComponent<OrderContrl>();
                        if (order != null && order.sprites.Length > 1)
                        {
                            order.Sr.sprite = order.sprites[1];
                        }
                        // Runs after reparenting, so only the renderers still under the hanger
                        // become transparent, not the garment.
                        Clear();
                        // The drag starts only if SetTouchID accepts the finger; otherwise the
                        // garment stays detached at the root without an active drag.
                        if (drag.SetTouchID(Input.GetTouch(i).fingerId))
                        {
                            drag.isClick = true;
                            drag.BeginEvent.Invoke();
                            drag.FingerID = Input.GetTouch(i).fingerId;
                        }
                    }
                }
            }
        }
    }

    private void Clear()
    {
        SpriteRenderer[] componentsInChildren = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer spriteRenderer in componentsInChildren)
        {
            spriteRenderer.color = Color.clear;
        }
    }

    private Transform Cloth()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // Substring match on the name; the first match in child order wins.
            if (child.name.Contains("yi"))
            {
                return child;
            }
        }
        return null;
    }
}
