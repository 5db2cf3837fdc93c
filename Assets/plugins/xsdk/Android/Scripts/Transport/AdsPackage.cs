/*
 * Plain classes that LitJson fills from the ad server's reply: a list of banners, each with links,
 * text and the advertised package name.
 */
using System.Collections.Generic;

namespace Lantevan.Transport
{
	public class AdsPackage
	{
		public List<GameAdBanner> ads;
	}

	public class GameAdBanner
	{
		public string packageName;
		public string marketLink;
		public string httpLink;
		public string bannerLink;
		public string iconLink;
		public string featureHLink;
		public string featureSLink;
		public string desc;
		public string gameName;
	}
}
