// Pay points, indices into CPaymentUtil's SKU list.
public enum CPAYIndex {
	/// <summary>
	/// The values are list indices, so renumbering changes which SKU each pay point buys.
	/// </summary>
	Gold1 = 0,
	Gold2 = 1,
	Gold3 = 2,
	Gold4 = 3,
	Cash1 = 4,
	Cash2 = 5,
	Cash3 = 6,
	Cash4 = 7,
	GiftBox1 = 8,
	GiftBox2 = 9,
	GiftBox3 = 10,
	ReviveInGame = 11,
	BuyGrenadeInGame = 12,
	BuyBloodInGame = 13
}
