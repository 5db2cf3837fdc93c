/// <summary>
/// Holds comboNum in memory only; nothing here is written to PlayerPrefs.
/// </summary>
public static class RuntimeProfile {
	public static int comboNum;
}
