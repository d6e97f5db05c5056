// Stand-in for the web view component: Show marks it shown and prints the page it would load.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None,
}

public class UniWebView : MonoBehaviour
{
    // The page set in the scene.
    public string urlOnStart;
    public bool Shown { get; private set; }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = true;
        Host.Log("web view shows " + urlOnStart);
        return true;
    }
}
