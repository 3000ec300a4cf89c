// Stand-in for Stan's Assets Ultimate Mobile billing: the store connects and lists the products of the app's settings,
// and answers every purchase unpaid; only a test's own call (TestPurchaseSucceeds) lets one purchase succeed.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public class UM_InAppPurchaseManager : SA.Common.Pattern.Singleton<UM_InAppPurchaseManager>
{
    /// <summary>The app's product list, as the plugin's settings hold it: lines of "id,localized price".</summary>
    const string SETTINGS_PATH = "UM_InAppProducts";
    /// <summary>Kept by the live client, so the engine's reset clears it.</summary>
    readonly List<string> paidByTest = new List<string>();
    Dictionary<string, UM_InAppProduct> products;
    int transactions;

    public static UM_InAppPurchaseManager Client { get { return Instance; } }

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    /// <summary>False until Connect is asked.</summary>
    public bool IsConnected { get; private set; }

    /// <summary>A product of the settings list; any other id answers null.</summary>
    public static UM_InAppProduct GetProductById(string id)
    {
        UM_InAppProduct product;
        return id != null && Client.Products.TryGetValue(id, out product) ? product : null;
    }

    Dictionary<string, UM_InAppProduct> Products
    {
        get
        {
            if (products == null)
            {
                products = new Dictionary<string, UM_InAppProduct>();
                TextAsset settings = Resources.Load<TextAsset>(SETTINGS_PATH);
                foreach (string line in settings == null ? new string[0] : settings.text.Split('\n'))
                {
                    string[] cells = line.Trim().Split(',');
                    if (cells.Length == 2) products[cells[0]] = new UM_InAppProduct(cells[0], cells[1]);
                }
            }
            return products;
        }
    }

    /// <summary>Connects to the store; the answer comes at once.</summary>
    public void Connect()
    {
        IsConnected = true;
        Debug.Log("[Billing] connected");
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult(true, ""));
    }

    /// <summary>Answers at once through OnPurchaseFinished: not paid, unless a test let this product's next purchase succeed.</summary>
    public void Purchase(string productId)
    {
        bool paid = IsConnected && paidByTest.Remove(productId);
        string error = paid ? null : IsConnected ? "Purchase not paid" : "Billing is not available";
        Debug.Log("[Billing] purchase of " + productId + " asked: " + (paid ? "paid (test)" : error));
        string transaction = paid ? "test-" + productId + "-" + (++transactions) : null;
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult(paid, productId, transaction, error));
    }

    /// <summary>Test only, used by no game code: lets the product's next purchase succeed.</summary>
    public static void TestPurchaseSucceeds(string productId)
    {
        Client.paidByTest.Add(productId);
    }
}

public class UM_InAppProduct
{
    public UM_InAppProduct(string id, string localizedPrice)
    {
        this.id = id;
        LocalizedPrice = localizedPrice;
    }

    public string id { get; private set; }
    public string LocalizedPrice { get; private set; }
}

public class UM_BillingConnectionResult : Result
{
    public UM_BillingConnectionResult(bool succeeded, string message) : base(succeeded) { this.message = message; }

    public string message { get; private set; }
}

public class UM_PurchaseResult : Result
{
    public UM_PurchaseResult(bool succeeded, string productId, string transactionId, string error) : base(succeeded)
    {
        ProductId = productId;
        TransactionId = transactionId;
        Error = error;
    }

    public string ProductId { get; private set; }
    public string TransactionId { get; private set; }
    public string Error { get; private set; }
}
