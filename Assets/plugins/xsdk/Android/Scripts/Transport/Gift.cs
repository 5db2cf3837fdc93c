/*
 * Gift reply fields filled from JSON, and a gift type enumeration.
 */
namespace Lantevan.Transport
{
	public class Gift
	{
		public int type;
		public int count;
	}

	public class MsgGiftCard
	{
		public enum GiftType
		{
			CASH = 0
		}
	}
}
