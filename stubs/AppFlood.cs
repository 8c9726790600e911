// Stand-in for AppFlood, the ad network (a plain stand-in): no network, each call is reported to
// the host's log.
using UnityEngine;

public static class AppFlood
{
	public const int AD_ALL = 7;

	public static void Initialize(string appKey, string secretKey, int adType) { Host.Report("ads started"); }

	public static void ShowFullScreen() { Host.Report("ad shown"); }
}
