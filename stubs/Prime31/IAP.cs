// Stand-in for Prime31's in-app purchase plug-in, IAP and IAPProduct (plain: a store that answers unpaid; prints "[store] ...").
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Billing. Products are answered at once; a purchase answers unpaid unless a test sets Pays.
/// </summary>
public static class IAP
{
    /// <summary>
    /// For tests only: when true, purchases are paid.
    /// </summary>
    public static bool Pays;

    public static void init(string key)
    {
        Debug.Log("[store] init");
    }

    /// <summary>
    /// Answers with a product for each of the Android ids asked for (the stand-in is not iOS).
    /// </summary>
    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, System.Action<List<IAPProduct>> completionHandler)
    {
        Debug.Log("[store] products asked: " + string.Join(", ", androidSkus));
        List<IAPProduct> products = new List<IAPProduct>();
        foreach (string sku in androidSkus)
        {
            IAPProduct product = new IAPProduct();
            product.productId = sku;
            products.Add(product);
        }
        completionHandler(products);
    }

    public static void purchaseConsumableProduct(string productId, System.Action<bool, string> completionHandler)
    {
        Debug.Log("[store] purchase " + productId + (Pays ? ": paid" : ": not paid"));
        completionHandler(Pays, Pays ? null : "not paid");
    }
}

/// <summary>
/// A product of the store.
/// </summary>
public class IAPProduct
{
    public string productId;

    public override string ToString()
    {
        return "IAPProduct " + productId;
    }
}
