/*
 * Holds purchase state flags and product SKU constants, and exposes one buy method per product
 * that all funnel into buyMonth, including the coupon SKU. buyMonth only writes a log line with
 * the SKU, and onCreate stores the listener.
 */
using System;
using System.Json;
using UnityEngine;

public class BillingControl : Singleton<BillingControl>
{
    private static string TAG = AppConfig.APPNAME + ".BillingControl";

    public bool mIsPremium;
    public bool mSubscribedToInfiniteGas;
    private BillingListener listener;

    private const string SKU_PREMIUM = "premium";

    private const string SKU_M06 = "m_06";
    public const string SKU_M12 = "m_12";
    private const string SKU_M24 = "m_24";

    private const string SKU_MC100 = "mc_100";
    private const string SKU_INFINITE_GAS = "infinite_gas";

    private const int RC_REQUEST = 10001;

    private bool buying;

    /// <summary>
    /// Compares with string.CompareTo, so a null sku throws rather than returning false.
    /// </summary>
    public bool isMC100(string sku)
    {
        return sku.CompareTo(SKU_MC100) == 0;
    }

    public void onCreate(BillingListener listener)
    {
        Log.i(TAG, "onCreate()");
        this.listener = listener;
    }

    public void buyMonth06()
    {
        buyMonth(SKU_M06);
    }

    public void buyMonth12()
    {
        buyMonth(SKU_M12);
    }

    public void buyMonth24()
    {
        buyMonth(SKU_M24);
    }

    public void buyCoupon100()
    {
        buyMonth(SKU_MC100);
    }

    public void buyMonth(string sku)
    {
        Log.i(TAG, "buyMonth(" + sku + ")");
    }
}
