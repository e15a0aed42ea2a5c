// Stand-in for the Android-native plugin (in-app billing): not the plugin, not a store, and not
// the real product. LoadStore and Consume report success at once; Purchase never takes payment: it
// answers with a failed BillingResult on a later frame. Only code outside the project (a test)
// can raise a successful purchase, by invoking ActionProductPurchased itself.
using System;
using System.Collections;
using UnityEngine;

/// <summary>The outcome of a billing call.</summary>
public class BillingResult
{
    /// <summary>Response code of a successful call.</summary>
    public const int RESPONSE_OK = 0;
    /// <summary>Response code of a purchase that was not paid.</summary>
    public const int RESPONSE_NOT_PAID = 1;

    public BillingResult(int response, string message)
    {
        this.response = response;
        this.message = message;
    }

    /// <summary>A result with RESPONSE_OK when <paramref name="success"/>, else RESPONSE_NOT_PAID.</summary>
    public BillingResult(bool success)
        : this(success ? RESPONSE_OK : RESPONSE_NOT_PAID, success ? "OK" : "Not paid")
    {
    }

    public int response { get; private set; }
    public string message { get; private set; }

    public bool isSuccess
    {
        get { return response == RESPONSE_OK; }
    }

    public bool isFailure
    {
        get { return !isSuccess; }
    }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static Action<BillingResult> ActionProductConsumed = delegate { };
    public static Action<BillingResult> ActionProductPurchased = delegate { };

    /// <summary>Reports set-up done, successfully, through ActionBillingSetupFinished.</summary>
    public void LoadStore()
    {
        ActionBillingSetupFinished(new BillingResult(BillingResult.RESPONSE_OK, "Billing set up"));
    }

    /// <summary>Reports the consumption done, successfully, through ActionProductConsumed.</summary>
    public void Consume(string sku)
    {
        ActionProductConsumed(new BillingResult(BillingResult.RESPONSE_OK, "Consumed " + sku));
    }

    /// <summary>Answers unpaid: a failed result through ActionProductPurchased on the next frame.</summary>
    public void Purchase(string sku)
    {
        StartCoroutine(AnswerNotPaid(sku));
    }

    private IEnumerator AnswerNotPaid(string sku)
    {
        yield return null;
        Debug.Log("Billing: " + sku + " not paid (no store here)");
        ActionProductPurchased(new BillingResult(BillingResult.RESPONSE_NOT_PAID, "Not paid: " + sku));
    }
}
