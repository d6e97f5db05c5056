/*
 * Moves the main camera between the hub object "Main" and the room objects listed in sceneNames,
 * using per-room camera limits, start position and luminance kept in SceneDataDic. ToScene parents
 * the camera to the room, applies that room's data and starts _ToScene. _ToScene hides Main, waits
 * until something else hides LoadingPanel, shows the room, then places every ScrollItem. BackScene
 * saves the room's camera position and luminance, returns items to the tray, restores Main's
 * settings and starts _BackScene. For unpaid users, both directions also show ads and read
 * TimeManager's count to show the timer or count panels. Start must run before either transition,
 * because it fills both dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;

public class SceneContrl : MonoBehaviour
{
    /// <summary>
    /// Keyed by the literal room names added in Start; ToScene or BackScene with a name missing
    /// here throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, SceneData> SceneDataDic = new Dictionary<string, SceneData>();
    /// <summary>
    /// Maps each room name to its root object, so whole rooms can be shown or hidden.
    /// </summary>
    private Dictionary<string, GameObject> SceneDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Luminance of the hub. ToScene stores NowLuminance here before applying the room's value, and
    /// BackScene puts it back afterwards.
    /// </summary>
    float RunLuminance=1;
    public GameObject MainCamera;
    GameObject CanvasGb;
    GameObject BG_Main;
    MoveCamera moveCamera;
    BGContrl BG_contrl;
    public GameObject LoadingPanel, CountPanel, TimerPanel;
    ScrollItem[] items;
    public SceneName[] sceneNames;
    [SerializeField,Header("场景加载结束后的回调")]
    public UnityEvent LoadedScene;
    public UnityEvent GetGround, _backScene;

    /// <summary>
    /// Static so other scripts (BG_contrl.Gamma presumably among them) can read the current
    /// brightness without a reference to this component.
    /// </summary>
    public static float NowLuminance;
    public int count = 0;

    public GameObject gb;
    [SerializeField]
    BuyContrl buyContrl;

    public List<AudioClip> clips = new List<AudioClip>();
    /// <summary>
    /// Invoked on every transition; ScrollAnimation adds its close method here so the tray slides
    /// shut.
    /// </summary>
    public UnityEngine.Events.UnityAction action;
    private void Start()
    {
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;

        SystemInfo.deviceModel.ToLower().Trim();
        if (LoadedScene == null)
            LoadedScene = new UnityEvent();
        if (GetGround == null)
            GetGround = new UnityEvent();
        if (_backScene == null)
            _backScene = new UnityEvent();
        // Dictionary.Add throws ArgumentException if two entries share a Name.
        for (int i = 0; i < sceneNames.Length; i++)
        {
            SceneDic.Add(sceneNames[i].Name, sceneNames[i].Scene);
        }
        moveCamera = MainCamera.GetComponent<MoveCamera>();
        BG_Main = MainCamera.transform.Find("BG1").gameObject;
        BG_contrl = MainCamera.GetComponent<BGContrl>();
        // Arguments are left limit, right limit, tolerance, camera position and luminance. Every
        // key must also appear in sceneNames, or the SceneDic lookups fail.
        SceneDataDic.Add("Windmill", new SceneData(-25, 23, 1, Vector3.back * 10,1));
        SceneDataDic.Add("Florist", new SceneData(-37, 28, 1, Vector3.back * 10, 1));
        SceneDataDic.Add("Farmland", new SceneData(-34, 33.5f, 0.5f, Vector3.back * 10, 1));
        SceneDataDic.Add("Mews", new SceneData(-28, 22, 1, Vector3.back * 10, 1));
        SceneDataDic.Add("Home", new SceneData(-37, 35, 1, Vector3.back * 10, 1));
        SceneDataDic.Add("Barton", new SceneData(-30, 30, 1, Vector3.back * 10, 1));
        SceneDataDic.Add("Main", new SceneData(-34, 62, 1, Vector3.back * 10, 1));

        // Re-initialises the background each time a LoadedScene listener call is raised.
        LoadedScene.AddListener(() => {
            BG_contrl.Init();
        });
        NowLuminance = RunLuminance;

        for (int i = 0; i < clips.Count; i++)
        {
            AudionManager.GetInstance().AddSound(clips[i]);
        }

        buyContrl.payed();
    }
    public void ToScene(string SceneName)
    {

        // Looked up once and cached, so ScrollItems created after the first lookup are never
        // placed by these loops.
        if (items == null)
            items = FindObjectsOfType<ScrollItem>();
        for (int i = 0; i < items.Length; i++)
        {
            // An item whose parent is not the tray grid is standing in the room being left, so it
            // is sent back to the tray first.
            if (!items[i].transform.parent.name.Contains("Grid"))
                items[i].ToGrid();
        }
        action.Invoke(); 

        // Unpaid users see an ad on every entry. If the count is already zero or below, touch is
        // locked and the timer panel is shown; the count is reduced after the check either way.
        if (!Buy.GetInstance().Payed)
        {
            AdMagr.GetInstance().Show();
            print(TimeManager.GetInstance().GetCount());

            if (TimeManager.GetInstance().GetCount() <= 0)
            {
                TouchFrame.CantClick = true;
                TimerPanel.SetActive(true);
            }
            TimeManager.GetInstance().Reduce();
             
        } 


        MyFlurry.LogEvent(GetSceneName(SceneName),true);

        // Remembers the hub luminance before the room's value overwrites NowLuminance.
        RunLuminance = NowLuminance;

        // The camera is reparented before _ToScene deactivates Main; otherwise, as a child of an
        // inactive object, it would be switched off too.
        MainCamera.transform.SetParent(SceneDic[SceneName].transform);
        LoadingPanel.SetActive(true);
        SceneData data = SceneDataDic[SceneName];
        moveCamera.enabled = true;
        moveCamera.Left = data.MaxLeft;
        moveCamera.Right = data.MaxRight;
        moveCamera.ToleranceValue = data.ToleranceValue;
        MainCamera.transform.position = data.CameraPos;
        BG_Main.SetActive(false);

        NowLuminance = data.Luminance;

        BG_contrl.Gamma();
        // Finishes in a coroutine so the room is only shown after the loading panel closes.
        StartCoroutine(_ToScene(SceneName));
    }

    private IEnumerator _ToScene(string SceneName)
    {
        print(SceneDic[SceneName].activeSelf + SceneName);
        SceneDic["Main"].SetActive(false);
        // The assignment copies the panel's active flag into AdMagr.isClose on every frame, and
        // the loop waits until the panel is hidden.
        while (AdMagr.isClose = LoadingPanel.activeSelf)
            yield return 0;
        SceneDic[SceneName].SetActive(true);
        // The two waits give 0.4 s after the room activates before items are grounded and placed.
        yield return new WaitForSeconds(.1f);
        yield return new WaitForSeconds(.3f);
        if (items == null)
            items = FindObjectsOfType<ScrollItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.GetComponent<OrderContrl>().GetGround();
            items[i].ToScene(SceneName);
        }
        moveCamera._Init();
    }
    public void BackScene(string NowScene)
    {

        // Order matters: listeners run, touch is unlocked, the room's data is saved, then camera
        // limits switch to Main.
        _backScene.Invoke();


        MainCamera.transform.Find("CardGame").gameObject.SetActive(false);
        TimerPanel.SetActive(false);
        AdMagr.GetInstance().Show();
        
        TouchFrame.CantClick = false;
        // The analytics event fires only when the counter equals exactly 2, so it is sent once per
        // session.
        count += 1;
        if(count==2)
        {
            MyFlurry.LogEvent("第二个房间退出之后");
        }

        if (!Buy.GetInstance().Payed)
        {
            print("剩余次数"+TimeManager.GetInstance().GetCount());
            // Unlike ToScene, this shows CountPanel while the count is zero or above; Update hides
            // it again once the count goes negative.
            if (TimeManager.GetInstance().GetCount() >= 0)
            {
                CountPanel.SetActive(true);
                gb.SetActive(true);
            } 
        }

        MyFlurry.EndTimeEvent(GetSceneName(NowScene));
        if (items == null)
            items = FindObjectsOfType<ScrollItem>();

        LoadingPanel.SetActive(true);
        SceneData roomData;
        // Saved before the camera and NowLuminance switch to Main's, so the room resumes as left.
        roomData = SceneDataDic[NowScene];
        // SceneData is a struct and the indexer returns a copy, so the entry is replaced with a
        // new value instead of having a field changed.
        SceneDataDic[NowScene] = new SceneData(roomData.MaxLeft, roomData.MaxRight, roomData.ToleranceValue, MainCamera.transform.position, NowLuminance);//保存数据
        SceneData data = SceneDataDic["Main"];
        moveCamera.enabled = true;
        moveCamera.Left = data.MaxLeft;
        moveCamera.Right = data.MaxRight;
        moveCamera.ToleranceValue = data.ToleranceValue;
        MainCamera.transform.position = data.CameraPos;

        // Main's luminance is applied with Gamma first; RunLuminance then overrides it below, so
        // the hub ends at the brightness it had before the room was entered.
        NowLuminance = data.Luminance;

        moveCamera._Init();
        BG_contrl.Gamma();
        moveCamera.FingerID = int.MinValue;



        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].transform.parent.name.Contains("Grid"))
                items[i].ToGrid();
        }
        
        action.Invoke();
        
        // The camera moves back under Main before _BackScene deactivates the room, so it is not
        // switched off with the room.
        MainCamera.transform.SetParent(SceneDic["Main"].transform);
        BG_Main.SetActive(true);

        NowLuminance = RunLuminance;

        BG_contrl.Gamma();
        StartCoroutine(_BackScene(NowScene));
    }
    private IEnumerator _BackScene(string NowScene)
    {
        // The room stays visible for 0.2 s before it is hidden, while the loading panel covers the
        // switch.
        yield return new WaitForSeconds(0.2f);
        SceneDic[NowScene].SetActive(false);
        while (AdMagr.isClose = LoadingPanel.activeSelf)
            yield return 0;
        // Main is shown only after the loading panel closes; each item then restores any data
        // saved for "Main".
        SceneDic["Main"].SetActive(true);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].ToScene("Main");
        }
    }

    /// <summary>
    /// Gives the analytics name for a room; unknown names give an empty string, which is then
    /// logged as the event name.
    /// </summary>
    string GetSceneName(string SceneName)
    {
        string temp = "";
        switch (SceneName)
        {
            case "Main":
                temp = "主场景";
                break;
            case "Windmill":
                temp = "风车场景";
                break;
            case "Florist":
                temp = "花店场景";
                break;
            case "Farmland":
                temp = "农场场景";
                break;
            case "Mews":
                temp = "马厩场景";
                break;
            case "Home":
                temp = "主人家场景";
                break;
            case "Barton":
                temp = "鸡羊舍场景";
                break;
            default:
                break;
        }
        return temp;
    }

    private void Update()
    {
        // Runs every frame, keeping CountPanel hidden once the count is negative or the user has
        // paid.
        if(TimeManager.GetInstance().GetCount()<0 || Buy.GetInstance().Payed )
        {
            CountPanel.SetActive(false);
        }
    }
}

public struct SceneData
{
    public float MaxLeft, MaxRight, ToleranceValue;
    public Vector3 CameraPos;
    public float Luminance;
    public SceneData(float MaxLeft, float MaxRight, float ToleranceValue, Vector3 CameraPos,float Luminance)
    {
        this.MaxLeft = MaxLeft;
        this.MaxRight = MaxRight;
        this.ToleranceValue = ToleranceValue;
        this.CameraPos = CameraPos;
        this.Luminance = Luminance;
    }
}
