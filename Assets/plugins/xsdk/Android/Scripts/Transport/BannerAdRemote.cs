/*
 * Request parameters for the banner ad query, with a factory that sets every field at once;
 * AdsTransport escapes the strings and sends os as a plain number.
 */
namespace Lantevan.Transport
{
	public class BannerAdRemote
	{
		public string packageName;
		public string country;
		public string language;
		public string gid;
		public string deviceId;
		public int os;

		public static BannerAdRemote Create(string packageName, string country, string language, string gid, string deviceId, int os)
		{
			BannerAdRemote remote = new BannerAdRemote();
			remote.packageName = packageName;
			remote.country = country;
			remote.language = language;
			remote.gid = gid;
			remote.deviceId = deviceId;
			remote.os = os;
			return remote;
		}
	}
}
