/*
 * Parameters of a gift request, built by Create and turned into a query by AdsTransport.
 */
namespace Lantevan.Transport
{
	public class GiftRemote
	{
		public string packageName;
		public string deviceId;
		public string code;

		public static GiftRemote Create(string packageName, string deviceId, string code)
		{
			GiftRemote remote = new GiftRemote();
			remote.packageName = packageName;
			remote.deviceId = deviceId;
			remote.code = code;
			return remote;
		}
	}
}
