/// <summary>
/// Three gift package kinds with explicit integer values from 0 to 2.
/// </summary>
public enum CGiftBoxEnum {
	luxuryPackage = 0,
	advancedPackage = 1,
	seniorAdditioPackage = 2
}
