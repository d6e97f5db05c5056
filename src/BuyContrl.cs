/*
 * Runs the full-version purchase panel. Awake picks a Chinese or English banner and label, then
 * finds the shop button beside the panel, whose name depends on whether the canvas has a parent
 * whose name contains "Run". Each frame Update shows the price from the Buy singleton and calls
 * payed. payed looks up the shop button and the close button again if either is missing, and once
 * Buy reports payment it hides the shop button and clicks close.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;

public class BuyContrl : MonoBehaviour
{
    public Text FullVersionsText;
    public Text Pricetext;
    private bool isPalyed;
    public Image image;
    public Sprite[] sprites;
    private GameObject ShopBtn;
    private Transform Canvas;
    private Button closebutton;

    void Awake()
    {
        if(Buy.GetInstance().Payed && ShopBtn != null)
        {
            ShopBtn.SetActive(false);
            closebutton.onClick.Invoke();
        }
        if (CommonUtil.IsChinese())
        {
            // Index 0 holds the Chinese banner and index 1 the other one, so sprites needs at
            // least two entries.
            image.sprite = sprites[0];
            image.SetNativeSize();
            FullVersionsText.text = "完整版：";
        }
        else
        {
            image.sprite = sprites[1];
            image.SetNativeSize();
            FullVersionsText.text = "Full Version：";
        }
        Buy.GetInstance();
        Canvas = transform.parent;
        if (Canvas.parent == null)
        {
            ShopBtn = Canvas.Find("buyBtn").gameObject;
        }
        else
        {
            if (Canvas.parent.name.Contains("Run"))
            {
                ShopBtn = Canvas.Find("Image").gameObject;
            }
            else
            {
                ShopBtn = Canvas.Find("Button").gameObject;
            }
        }
        // The close button comes from the first child, so that child must carry a Button.
        closebutton = transform.GetChild(0).GetComponent<Button>();
    }

    private void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Pricetext.text = Buy.GetInstance().Price;
        payed();
    }
    public void payed()
    {
        if(ShopBtn == null || closebutton == null)
        {
            Canvas = transform.parent;
            if (Canvas.parent == null)
            {
                ShopBtn = Canvas.Find("buyBtn").gameObject;
            }
            else
            {
                if (Canvas.parent.name.Contains("Run"))
                {
                    ShopBtn = Canvas.Find("Image").gameObject;
                }
                else
                {
                    ShopBtn = Canvas.Find("Button").gameObject;
                }
            }
            closebutton = transform.GetChild(0).GetComponent<Button>();
        }

        // This is checked on every Update, so the close click repeats each frame while this
        // component stays active.
        if (Buy.GetInstance().Payed && ShopBtn != null)
        {
            ShopBtn.SetActive(false);
            closebutton.onClick.Invoke();
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
    public void Pay(string productId)
    {
        HuaweiIAHelper.GetInstance().Buy("com.syvobex.apps.papotownfarm.fullversion");
    }
    public void LogEvent() {
    }
}
