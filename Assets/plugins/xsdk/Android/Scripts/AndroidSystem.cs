/*
 * Queries Android through Unity's JNI wrappers: the device's API level, and whether a given
 * package is installed.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
	public static class AndroidSystem
	{
		public static int osVersion
		{
			get
			{
				using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION")) {
					return version.GetStatic<int>("SDK_INT");
				}
			}
		}

		public static bool isInstalled(string packageName)
		{
			try {
				// Each Java object is disposed by its using block. Any exception in the chain,
				// such as an unknown package, is caught and reported as false.
				using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
				using (AndroidJavaObject info = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0)) {
					return info != null;
				}
			} catch (System.Exception) {
				return false;
			}
		}
	}
}
