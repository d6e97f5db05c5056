using System;
using UnityEngine;

/// <summary>
/// A room's name and its root object, as listed in SceneContrl.
/// </summary>
[Serializable]
public class SceneName
{
    public string Name;
    public GameObject Scene;
}
