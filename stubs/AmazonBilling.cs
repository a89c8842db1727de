// Stand-in for Amazon's in-app billing plug-in (not the service): this device owns no SKU unless
// a test's own call adds one, and every purchase is answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AMN_Singleton<T> where T : new() {
    static T single;
    public static T instance { get { if (single == null) single = new T(); return single; } }
}

public class AMN_PurchaseResponse {
    public bool isSuccess;
}

public class SA_AmazonBillingManager {
    public event Action<AMN_PurchaseResponse> OnPurchaseProductReceived;

    public void Initialize() { Debug.Log("Amazon billing stand-in: initialized"); }

    public void Purchase(string sku) {
        Debug.Log("Amazon billing stand-in: purchase of " + sku + " not paid");
        if (OnPurchaseProductReceived != null) OnPurchaseProductReceived(new AMN_PurchaseResponse { isSuccess = false });
    }
}

public static class AMN_PlayerData {
    static List<string> owned = new List<string>();
    public static List<string> GetAvailableSKUs() { return new List<string>(owned); }
    public static void AddNewSKU(string sku) { if (!owned.Contains(sku)) owned.Add(sku); }
}
