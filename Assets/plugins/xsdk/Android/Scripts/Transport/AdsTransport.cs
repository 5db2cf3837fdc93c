/*
 * Fetches banner ads and gifts from the ad server on the shared coroutine runner. Each Start
 * method first clears its static result. Its routine then builds a query URL from the request
 * object, waits for the download and stores the parsed reply. Callers poll ad or gift; the value
 * is null until a request succeeds and stays null if it fails.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using Lantevan.BannerAd;

namespace Lantevan.Transport
{
	public static class AdsTransport
	{
		public static AdsPackage ad;

		public static Gift gift;

		private static string serverRoot
		{
			get
			{
				// Keeps BASE_URL up to and including its last slash, so "a/b/c" gives "a/b/"; with
				// no slash the root is empty.
				return FTAdGlobalSetting.BASE_URL.Substring(0, FTAdGlobalSetting.BASE_URL.LastIndexOf('/') + 1);
			}
		}

		public static Coroutine StartGetGameBannerAds(BannerAdRemote remote)
		{
			ad = null;
			return FTTransportRunner.RunCoroutine(RoutineGetGameBannerAds(remote));
		}

		public static Coroutine StartGetGift(GiftRemote remote)
		{
			gift = null;
			return FTTransportRunner.RunCoroutine(RoutineGetGift(remote));
		}

		private static IEnumerator RoutineGetGameBannerAds(BannerAdRemote remote)
		{
			WWW www = new WWW(serverRoot + "ads?pname=" + Escape(remote.packageName) + "&country=" + Escape(remote.country)
				+ "&lang=" + Escape(remote.language) + "&gid=" + Escape(remote.gid) + "&did=" + Escape(remote.deviceId) + "&os=" + remote.os);
			yield return www;
			ad = Parse<AdsPackage>(www);
		}

		private static IEnumerator RoutineGetGift(GiftRemote remote)
		{
			WWW www = new WWW(serverRoot + "gift?pname=" + Escape(remote.packageName) + "&did=" + Escape(remote.deviceId)
				+ "&code=" + Escape(remote.code));
			yield return www;
			gift = Parse<Gift>(www);
		}

		private static string Escape(string value)
		{
			return System.Uri.EscapeDataString(value ?? string.Empty);
		}

		private static T Parse<T>(WWW www) where T : class
		{
			// A reply counts only when it has no transport error and its JSON "code" is 0.
			// Anything else, including a parse exception, gives null.
			if (www.error != null) {
				Debug.Log(www.error);
				return null;
			}
			try {
				if ((int)JsonMapper.ToObject(www.text)["code"] != 0) {
					return null;
				}
				return JsonMapper.ToObject<T>(www.text);
			} catch (System.Exception ex) {
				Debug.Log(ex);
				return null;
			}
		}
	}
}
