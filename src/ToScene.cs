/*
 * Public methods that take a scene name and either load it directly or go through a Loading scene.
 * They also show a Panel under the Canvas-tagged object and count launches in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

public class ToScene : MonoBehaviour
{

    public void Common_Async(string SceneName)
    {
        AdMagr.GetInstance().Show();
        MyFlurry.LogEvent("游戏开始");
        // Stores the target name in scenename.SceneName and loads the Loading scene instead of the
        // target.
        scenename.SceneName = SceneName;
        SceneManager.LoadScene("Loading");
    }

    public void AddScene(string NextSceneName)
    {
        //保存当前场景摄像机的坐标
        if (SceneManager.GetActiveScene().name=="Main")
        {
            // Only when the active scene is Main is the camera position saved as JSON under the
            // CamPos key.
            string CamPos = JsonConvert.SerializeObject(Camera.main.transform.position);
            PlayerPrefs.SetString("CamPos", CamPos);
        }
        
        GameObject.FindGameObjectWithTag("Canvas").transform.Find("Panel").gameObject.SetActive(true);
    }

    public void RemoveScene(string SceneName)
    {

        GameObject.FindGameObjectWithTag("Canvas").transform.Find("Panel").gameObject.SetActive(true);
        SceneManager.UnloadSceneAsync(SceneName);
    }

    public void ReloadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName,LoadSceneMode.Additive);
        SceneManager.UnloadSceneAsync(SceneName);
    }

    public void LevelScene()
    {
        GameObject.FindGameObjectWithTag("Canvas").transform.Find("Panel").gameObject.SetActive(true);
        transform.root.gameObject.SetActive(false);
    }

    public void Common_NoAsync(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }

    public void Common(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }

    public void Count()
    {
        int Num = PlayerPrefs.GetInt("Count",0);
        Num+=1;
        PlayerPrefs.SetInt("Count", Num);
        // Logs only when the counter reaches exactly 2, so the event fires once for each stored
        // count.
        if (Num==2)
        {
            MyFlurry.LogEvent("第二次打开游戏");
        }
    }
}
