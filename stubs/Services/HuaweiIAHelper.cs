// Stand-in for the billing client: answers unpaid. It reports ready, lists prices, finds nothing bought and never completes a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public class HuaweiIAHelper
{
    public const int NONCONSUME = 1;

    public class ProductDetail
    {
        public string productId;
        public string price;
    }

    // The store listing, keyed by the last part of a product id.
    static readonly Dictionary<string, string> listing = new Dictionary<string, string>
    {
        { "fullversion", "$2.99" },
    };

    static HuaweiIAHelper instance;

    public Action onReadyCallback;
    public Action<List<ProductDetail>> onProductsListedCallback;
    // Only a test's own call of this reports a purchase.
    public Action<string, bool> onBoughtCallback;

    static HuaweiIAHelper()
    {
        Host.Cleared += () => instance = null;
    }

    public static HuaweiIAHelper GetInstance()
    {
        if (instance == null) instance = new HuaweiIAHelper();
        return instance;
    }

    public void Init(string publicKey)
    {
        Host.Post(() => { if (onReadyCallback != null) onReadyCallback(); });
    }

    public void QueryProducts(int type, List<string> productIds)
    {
        List<ProductDetail> details = new List<ProductDetail>();
        foreach (string id in productIds)
        {
            string price;
            if (listing.TryGetValue(id.Substring(id.LastIndexOf('.') + 1), out price))
            {
                details.Add(new ProductDetail { productId = id, price = price });
            }
        }
        Host.Post(() => { if (onProductsListedCallback != null) onProductsListedCallback(details); });
    }

    public void QueryPurchases(int type)
    {
        // Nothing has been bought.
    }

    public void Buy(string productId)
    {
        Host.Log("billing: purchase of " + productId + " not completed");
    }
}
