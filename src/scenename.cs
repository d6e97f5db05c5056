using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script of the "Loading" scene: loads the scene that ToScene.Common_Async stored.
/// </summary>
public class scenename : MonoBehaviour
{
    public static string SceneName;

    void Start()
    {
        SceneManager.LoadScene(SceneName);
    }
}
