/*
 * Keeps the ad data the loader produces for the display code: a shared list of banner or icon
 * entries and a single current feature ad. FTGameAdLoader fills both as images arrive, and
 * GameAdShow reads featureAd when it is shown. This class only appends to the list, and icons
 * hands out that same list object, so callers see later additions. The two data classes only hold
 * their constructor values behind read-only getters.
 */
using UnityEngine;
using System.Collections.Generic;
using Lantevan.BannerAd;

namespace Lantevan.BannerAd
{
	public static class FTBannerAdSource
	{
		static FTBannerAdSource ()
		{
			// Created once in the static constructor, so AddBannerAds and icons never see a null
			// list.
			_bannerAds = new List<BannerAdSource> ();
		}
		
 
		private static List<BannerAdSource> _bannerAds;
		/// <summary>
		/// Null until SetFeatureAd first runs; readers such as GameAdShow check for null before
		/// using it.
		/// </summary>
		private static FeatureADSource _featureAdSrc;
		
		public static FeatureADSource featureAd {
			get {
				return _featureAdSrc;
			}
		}

        public static void SetFeatureAd(Texture2D tex, string marketLink, string httpLink, string packageName) {
            Debug.Log("setFeatureAd=" + tex);
            // Each call replaces the previous feature ad, so only the most recent one is kept.
            _featureAdSrc = new FeatureADSource(tex, marketLink, httpLink, packageName);
        }
		
		public static void AddBannerAds (BannerAdSource src)
		{
			_bannerAds.Add (src);
		}
		
		
		public static List<BannerAdSource> icons {
			get {
				// Returns the live list rather than a copy, so entries added after this read still
				// appear in it.
				return _bannerAds;
			}
		}
	}
	
	public class FeatureADSource
	{
		
		
		private Texture2D _featureAd;
		
		
		public FeatureADSource (Texture2D texture,string marketLink,string httpLink,string packageName)
		{
			_featureAd = texture;
			_marketLink = marketLink;
			_httpLink = httpLink;
            _packageName = packageName;
		}
		
		public Texture2D ad {
			get {
				return _featureAd;
			}
		}
		
        private string _marketLink;
		
		public string marketLink {
			get {
				return _marketLink;
			}
		}
		
        private string _httpLink;
		
		public string httpLink {
			get {
				return _httpLink;
			}
		}
		
        private string _packageName;
		public string packageName {
			get {
				return _packageName;
			}
		}
	}

	public class BannerAdSource
	{
		private Texture2D _icon;
		
		private string _marketLink;
		
		private string _httpLink;
		
		/// <summary>
		/// True when the loader took the texture from the entry's banner link, and false when it
		/// took it from the icon link.
		/// </summary>
		public readonly bool isBannerBar;
		
		private string _packageName;
		
		private string _desc;
		
		private string _gameName;

        public BannerAdSource(Texture2D tex, string marketLink, string httpLink, string packageName, string desc, string gameName, bool isBannerBar)
        {
            _icon = tex;
            _marketLink = marketLink;
            _httpLink = httpLink;
            _packageName = packageName;
            _desc = desc;
            _gameName = gameName;
            this.isBannerBar = isBannerBar;
        }

        public Texture2D icon {
			get {
				return _icon;
			}
		}
		
		public string marketLink {
			get {
				return _marketLink;
			}
		}
		
		public string httpLink {
			get {
				return _httpLink;
			}
		}
		
		public string packageName {
			get {
				return _packageName;
			}
		}
		
		public string desc {
			get {
				return _desc;
			}
		}
		
		public string gameName {
			get {
				return _gameName;
			}
		}
	}
}
