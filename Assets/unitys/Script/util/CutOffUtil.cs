using System.Globalization;
using UnityEngine;

// Bank discount, from Resources/cutoff.txt: "state N" (0 none, 1 or 2 a discount is on) and
// "cutoffs m0 .. m7" (multipliers of the bank amounts CASH1..4, GOLD1..4).
public static class CutOffUtil {
	public static int state;
	public static float[] cutoffs = {1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f};

	/// <summary>
	/// Runs on the first use of the class. A missing resource or a malformed number throws here,
	/// and the class then fails to initialize.
	/// </summary>
	static CutOffUtil() {
		TextAsset asset = Resources.Load("cutoff", typeof(TextAsset)) as TextAsset;
		foreach (string line in asset.text.Split('\n')) {
			string[] words = line.Trim().Split(new char[] {' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2) {
				continue;
			}
			if (words[0] == "state") {
				state = int.Parse(words[1]);
			} else if (words[0] == "cutoffs") {
				// Numbers past the eighth are ignored; if fewer are given, the remaining
				// multipliers stay at 1.
				for (int i = 1; i < words.Length && i <= cutoffs.Length; i++) {
					cutoffs[i - 1] = float.Parse(words[i], CultureInfo.InvariantCulture);
				}
			}
		}
	}
}
