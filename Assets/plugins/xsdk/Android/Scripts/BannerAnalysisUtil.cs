/*
 * Holds the integer codes that tell feature, banner and more ads apart, plus static click-report
 * methods that take a package name. GameAdShow calls SubmitClickFeature after a download tap.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
	public class BannerAnalysisUtil
	{
		
		public const int ADS_TYPE_FEATURE = 0;
		
		public const int ADS_TYPE_BANNER = 1;
		
		public const int ADS_TYPE_MORE = 2;
		
		public BannerAnalysisUtil ()
		{
		}
		
		public static void SubmitClickBanner (string bannerPackageName)
		{
		}
		
		 
		public static void SubmitClickFeature (string packagename)
		{
		}
		
		
		public static void SubmitClickMore (string packageName)
		{
			
		}
		
		public static void SubmitClick (string toPackageName, int type)
		{
			
		}
	}
}
