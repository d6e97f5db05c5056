/*
 * Shows a native alert dialog through a Java plugin on Android and passes the tapped button's
 * index to the static CallBack. GetInstance creates a host GameObject with this component on first
 * use. PluginClass loads the plugin class on first use and hands it the current activity, and
 * PluginInstance gets the plugin's singleton from that class. CallBack must be set before
 * ShowAlertDialog, because its value at that moment is wrapped into the callback proxy.
 */
using UnityEngine;
public class MyAlert : MonoBehaviour {
	public static System.Action<int> CallBack;
	private static MyAlert _instance;
    public static MyAlert GetInstance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject();
            _instance = go.AddComponent<MyAlert>();
        }
        return _instance;
    }

    private const string pluginName = "com.cwgtech.unity.MyPlugin";
    private static AndroidJavaClass _pluginClass;
    private static AndroidJavaObject _pluginInstance;
    public static AndroidJavaClass PluginClass
    {
        get
        {
            if (_pluginClass == null)
            {
                _pluginClass = new AndroidJavaClass(pluginName);
                AndroidJavaObject activityObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                _pluginClass.SetStatic<AndroidJavaObject>("mainActivity", activityObj);
            }
            return _pluginClass;
        }
    }
    public static AndroidJavaObject PluginInstance
    {
        get
        {
            if (_pluginInstance == null)
            {
                _pluginInstance = PluginClass.CallStatic<AndroidJavaObject>("getInstance");
            }
            return _pluginInstance;
        }
    }

    public void ShowAlertDialog( string[] strings)
    {
        // Fewer than three strings logs an error and shows nothing; the callers pass four, and the
        // array goes to the plugin unchanged.
        if (strings.Length < 3)
        {
            Debug.LogError("AlertView requires at least 3 strings");
            return;
        }

        // Other platforms only log a warning and never call CallBack, so callers get no answer
        // there.
        if (Application.platform == RuntimePlatform.Android)
        {
			PluginInstance.Call("showAlertView", strings, new AlertViewCallback(CallBack));
        }
        else
        {
            Debug.LogWarning("AlertView not supported on this platform");
        }

    }
    /// <summary>
    /// AndroidJavaProxy lets Java call onButtonTapped through the plugin's nested callback
    /// interface; the handler is captured when the proxy is built, so replacing CallBack later does
    /// not change a dialog already shown.
    /// </summary>
    private class AlertViewCallback : AndroidJavaProxy
    {
        System.Action<int> alertHandler;

        public AlertViewCallback(System.Action<int> alertHandlerIn)
            : base("com.cwgtech.unity.MyPlugin$AlertViewCallback")
        {
            alertHandler = alertHandlerIn;
        }

        public void onButtonTapped(int index)
        {
            Debug.Log("Button tapped: " + index);
            if (alertHandler != null)
            {
                alertHandler(index);
            }
        }
    }


}
