// Stand-in for the Vungle video-ad Android plug-in (not Vungle): no video is ever available here; playAd is only reported.
using UnityEngine;

public static class VungleAndroidPlugin {
	public static bool isVideoAvailable { get { return false; } }

	public static void playAd () {
		Engine.Report("android", "VungleAndroidPlugin.playAd()");
	}
}
