/*
 * Shows one recommended-app tile. Update applies the icon and the more-apps badge once both
 * sprites have been assigned, and a Button added at runtime passes the app's link on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class recommendApp : MonoBehaviour
{
    #region 变量        
    public Sprite sprite;
    public string Link;
    private int count;
    private Image image;
    private Image moreAppImage;
    public Sprite moreApp;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        image=GetComponent<Image>();
        moreAppImage = transform.GetChild(0).GetComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(Btn);
    }

    // Update is called once per frame
    void Update()
    {
        // count makes this run only once; until both sprites are set, the tile keeps its original
        // look.
        if (sprite != null&&count==0&&moreApp!=null)
        {
            image.sprite = sprite;
            image.color = new Color(1, 1, 1, 1);
            transform.GetChild(0).gameObject.SetActive(true);
            moreAppImage.sprite = moreApp;
            moreAppImage.SetNativeSize();
            moreAppImage.transform.localPosition = Vector3.zero;
            count+= 1;
        }
    }
    public void Btn()
    {
        if (Link.Length>0)
        {
            // The first 20 characters of Link are dropped before it is passed on with a fixed
            // package string.
            MapOnClick.RateToOther(Link.Remove(0, 20), "com.huawei.appmarket");
        }
    }
}
