/// <summary>
/// Gun ids 0 to 13, in the same order as Constants.WEAPON_RES_NAMES.
/// </summary>
public enum GunType {
	EvoTremor = 0,
	EvoStriker = 1,
	EvoQuake = 2,
	EvoCyclone = 3,
	EvoTalon = 4,
	EvoTyphoon = 5,
	EvoNova = 6,
	TalosSprite = 7,
	TalosSpark = 8,
	TalosElectra = 9,
	TalosThunder = 10,
	TalosTesla = 11,
	TalosLightning = 12,
	TalosInferno = 13
}
