/// <summary>
/// Enemy kinds, with NONE first, so the default value 0 is NONE.
/// </summary>
public enum EnemyType {
	NONE,
	Husk1,
	Husk2,
	Husk3,
	HuskPrime,
	Locust,
	Burster,
	Wraith,
	Thumper,
	Hellion,
	Goliath,
	Meredith,
	Acolyte
}
