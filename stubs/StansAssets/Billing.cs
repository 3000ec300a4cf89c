// Stand-in for Stan's Assets Ultimate Mobile billing: the store is not available here, so connecting fails and every
// purchase is refused; only a test's own call (TestPurchaseSucceeds) opens the store and lets one purchase succeed.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public class UM_InAppPurchaseManager : SA.Common.Pattern.Singleton<UM_InAppPurchaseManager>
{
    readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();
    readonly List<string> paidByTest = new List<string>();
    int transactions;

    public static UM_InAppPurchaseManager Client { get { return Instance; } }

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    /// <summary>False until a test opens the store.</summary>
    public bool IsConnected { get; private set; }

    /// <summary>The store lists only the products that a test put there; any other id answers null.</summary>
    public static UM_InAppProduct GetProductById(string id)
    {
        UM_InAppProduct product;
        return id != null && Client.products.TryGetValue(id, out product) ? product : null;
    }

    /// <summary>Asks the store to connect; the answer comes at once: failed, unless a test opened the store.</summary>
    public void Connect()
    {
        Debug.Log("[Billing] connect asked: " + (IsConnected ? "connected" : "billing is not available"));
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult(IsConnected, IsConnected ? "" : "Billing is not available"));
    }

    /// <summary>Answers at once through OnPurchaseFinished: refused, unless a test let this product's next purchase succeed.</summary>
    public void Purchase(string productId)
    {
        bool paid = IsConnected && paidByTest.Remove(productId);
        string error = paid ? null : IsConnected ? "Purchase refused" : "Billing is not available";
        Debug.Log("[Billing] purchase of " + productId + " asked: " + (paid ? "paid (test)" : error));
        string transaction = paid ? "test-" + productId + "-" + (++transactions) : null;
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult(paid, productId, transaction, error));
    }

    /// <summary>Test only, used by no game code: opens the store (connected, OnServiceConnected raised if it was closed),
    /// lists the product at the given price and lets the product's next purchase succeed.</summary>
    public static void TestPurchaseSucceeds(string productId, string localizedPrice)
    {
        UM_InAppPurchaseManager store = Client;
        store.products[productId] = new UM_InAppProduct(productId, localizedPrice);
        store.paidByTest.Add(productId);
        if (store.IsConnected) return;
        store.IsConnected = true;
        store.OnServiceConnected?.Invoke(new UM_BillingConnectionResult(true, ""));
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
