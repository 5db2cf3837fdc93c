/*
 * Reads the app's package name and the device locale's country once, through Android Java calls in
 * the static constructor, and exposes them. It also exposes Unity's system language and an
 * installed-package check that is passed on to AndroidSystem.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
	public static class FTBannerPlatformUtil
	{
		private static string _packageName;
		
		private static string _country;
		
		static FTBannerPlatformUtil()
		{
			// These defaults stand only if the Java calls do not overwrite them; an exception from
			// either call escapes the static constructor, and later uses of this type then throw
			// TypeInitializationException.
			_packageName = "com.example.sod";
			_country = "US";
			using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					_packageName = activity.Call<string>( "getPackageName");
					// A null from Java becomes an empty string, so callers never get null.
					if(_packageName==null)
						_packageName = string.Empty;
				}
			}
			
			using(AndroidJavaClass jc = new AndroidJavaClass("java.util.Locale")){
				using(AndroidJavaObject locale = jc.CallStatic<AndroidJavaObject>("getDefault",new object[0]))
				{
					_country = locale.Call<string>("getCountry");
					if(_country==null)
						_country = string.Empty;
				}
			}
		}
		
		public static string packageName
		{
			get
			{
				return _packageName;
			}
		}
		
		public static string country
		{
			get
			{
				return _country;
			}
		}
		
		public static string language
		{
			get
			{
				// Returns Unity's enum name, such as "English", not a locale code.
				return Application.systemLanguage.ToString();
			}
		}
		
		public static bool isInstalled(string url)
		{
			return AndroidSystem.isInstalled( url );
		}
	}
}
