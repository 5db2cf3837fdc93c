/// <summary>
/// Help hint kinds; the values index Profile.helpShown, so they must stay fixed.
/// </summary>
public enum HelpType {
	FPRANDOM = 0,
	FPMissionAccept = 8,
	WeaponInfo = 9,
	WeaponBack = 10,
	WeaponBuy = 11,
	WeaponUpgrade = 12,
	WeaponAmmo = 13,
	WeaponEquip = 14
}
