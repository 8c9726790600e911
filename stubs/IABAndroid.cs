// Stand-in for IABAndroid, the phone store's billing (a plain stand-in): a purchase is reported to
// the host's log and answers unpaid. Only a test's own call may set answersPaid; then the purchase
// succeeds through IABAndroidManager.purchaseSucceededEvent with the product id.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static bool answersPaid;

	public static void purchaseProduct(string productId)
	{
		Host.Report("purchase " + productId);
		if (answersPaid) IABAndroidManager.Succeed(productId);
	}
}

public static class IABAndroidManager
{
	public static event Action<string> purchaseSucceededEvent;

	internal static void Succeed(string productId)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
	}

	internal static void Clear() { purchaseSucceededEvent = null; }
}
