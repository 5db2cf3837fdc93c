/*
 * Stores a per-package count of feature-ad showings in PlayerPrefs, keyed by the prefix plus the
 * package name. FTGameAdLoader only picks packages whose count is below five.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
    public static class FeatureAdShowCountCache
    {
        static string Prefix = "FTFeatureAdShowCount_";

        public static int GetShowCount(string package)
        {
            return PlayerPrefs.GetInt(Prefix + package, 0);
        }

        public static void AddShowCount(string package)
        {
            PlayerPrefs.SetInt(Prefix + package, GetShowCount(package) + 1);
        }
		
		public static void SetShowCount (string package, int cnt)
		{
			PlayerPrefs.SetInt (Prefix + package, cnt);
		}
    }
}
