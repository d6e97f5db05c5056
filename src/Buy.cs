/*
 * Wraps the in-app purchase callbacks of HuaweiIAHelper in a single Buy component that persists
 * across scenes. Awake subscribes the ready, product-list and bought handlers before calling Init.
 * A completed purchase sets Payed, after which Update keeps the PlayerPrefs key "count" at 3.
 */
using System.Collections.Generic;
using UnityEngine;
public class Buy:MonoBehaviour
{
    static Buy _instance;
    public bool Payed;
    public string Price;
    bool Inited;
    public System.Action BoughtAction;

    public static Buy GetInstance()
    {
        if (_instance == null)
        {
            // Reuses a Buy that already exists in the scene; otherwise it creates one on a
            // persistent GameObject, whose Awake runs during AddComponent.
            _instance = FindObjectOfType<Buy>();
            if (_instance == null)
            {
                Debug.Log("create new buy instance");
                GameObject controller = new GameObject("BuyController");
                _instance = controller.AddComponent<Buy>();
                DontDestroyOnLoad(controller);
            }
        }
        return _instance;
    }

    void Awake()
    {
        HuaweiIAHelper.GetInstance().onReadyCallback += () =>
        {
            print("Huawei Ready");
            List<string> productIds = new List<string>();
            productIds.Add("com.syvobex.apps.papotownfarm.fullversion");
            HuaweiIAHelper.GetInstance().QueryProducts(HuaweiIAHelper.NONCONSUME, productIds);
            HuaweiIAHelper.GetInstance().QueryPurchases(1);

        };

        HuaweiIAHelper.GetInstance().onProductsListedCallback += (List<HuaweiIAHelper.ProductDetail> details) =>
        {
            print("Products Listed");
            foreach (var detail in details)
            {
                // Each listed product overwrites Price, so when several products are listed the
                // last one's price is kept.
                Price = detail.price;
                print("id " + detail.productId + "// price " + detail.price);

            }

        };       
        HuaweiIAHelper.GetInstance().onBoughtCallback += (string productId, bool isNew) =>
        {
            Payed = true;
            print(productId);
            // BoughtAction is null until something subscribes to it, hence the check.
            if (BoughtAction != null) BoughtAction();
            
        };

        HuaweiIAHelper.GetInstance().Init("YOUR_HUAWEI_IAP_PUBLIC_KEY");
    }

    void Update()
    {
        if(Payed)
        {
            PlayerPrefs.SetInt("count", 3);
        }
    }

}
