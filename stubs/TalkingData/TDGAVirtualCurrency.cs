// Stand-in for TDGAVirtualCurrency (TalkingData's payment tracking): records the calls.
public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeSuccess", orderId);
    }
}
