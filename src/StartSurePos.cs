/*
 * Runs once at start, in play mode and in the editor, to set an object's z from how far its lowest
 * point is below the top of the screen. The accordingto setting picks where that point comes from:
 * the lowest bottom of its own and child renderers, its collider or 2D collider bounds, or its
 * world or local position. The z is applied and then the component destroys itself, so the result
 * is fixed until the component is added again.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

[ExecuteInEditMode]
public class StartSurePos : MonoBehaviour
{
    [SerializeField,Header("依据")]
    Gift accordingto;
    /// <summary>
    /// float.MaxValue marks "no bottom found"; it survives only in Renderer mode with no renderers,
    /// which then gives z 0.
    /// </summary>
    Vector3 Bottom = new Vector3(0, float.MaxValue, 0);
    List<Renderer> renderers = new List<Renderer>();
    List<Vector3> vectors = new List<Vector3>();
    public enum Gift
    {
        Renderer,
        Collider,
        Position,
        LocalPosition,
        Collider2d
    }
    void Start()
    {
        print("****print(Screen.height);"+Screen.height+"---"+Screen.width);
        switch(accordingto)
        {
            case Gift.Renderer:
                Renderer renderer = transform.GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderers.Add(renderer);
                }
                CommonUtil.FindChildAll(transform, ref renderers);
                for (int i = 0; i < renderers.Count; i++)
                {
                    vectors.Add(GetBottomPos(renderers[i].bounds));
                }
                // Keeps the bottom with the smallest y; each candidate is the centre x and minimum
                // y of one renderer's bounds.
                for (int i = 0; i < vectors.Count; i++)
                {
                    if (vectors[i].y < Bottom.y)
                    {
                        Bottom = vectors[i];
                    }
                }
                break;
            case Gift.Collider:
                Bottom = GetBottomPos(GetComponent<Collider>().bounds);
                break;
            case Gift.Position:
                Bottom = GetBottomPos(transform);
                break;
            case Gift.LocalPosition:
                Bottom = GetBottomPos(transform, true);
                break;
            case Gift.Collider2d:
                Bottom = GetBottomPos(GetComponent<Collider2D>().bounds);
                break;
        } 
        // Only z changes; x and y stay where they are.
        transform.position = new Vector3(transform.position.x, transform.position.y, SortingInOrder());
        // Removing the component right away means a later Start never recomputes the depth.
        DestroyImmediate(this);
    }
    private void Update()
    {
     
    }
    Vector2 GetBottomPos(Bounds bounds)
    {
        return new Vector2(bounds.center.x, bounds.min.y);
    }
    Vector2 GetBottomPos(Transform tf, bool UseLocal = false)
    {
        if(UseLocal)
        {
            return tf.localPosition;
            
        }
        else
        return tf.position;
    }
    float SortingInOrder()
    {  
        if (Bottom.y != float.MaxValue)
        { 
            // Worked example: screen top at world y 5 and bottom at y -3 gives 1 - 8/10 = 0.2.
            // Objects further below the top get smaller z, and a gap over 10 gives negative z.
            return 1 - Mathf.Abs(Bottom.y - ScreenMaxY())/10;
        }
        else return 0;
      
    }
    float ScreenMaxY()
    {
        // Converts the screen's top edge to world space, and only the y of that point is used.
        return Camera.main.ScreenToWorldPoint(Vector2.up*Screen.height).y;
    }
}
