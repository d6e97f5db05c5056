using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Button on a scene object: a tap on its collider, 2D or 3D, invokes MyOnClick.
/// </summary>
public class ModelButton : MonoBehaviour
{
    public UnityEvent MyOnClick = new UnityEvent();

    /// <summary>
    /// Fires only when the press is released over the same collider it started on.
    /// </summary>
    void OnMouseUpAsButton()
    {
        MyOnClick.Invoke();
    }
}
