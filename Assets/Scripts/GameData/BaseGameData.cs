using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Weapon and mercenary tables, read from Resources/weapons.txt and Resources/mercenaries.txt
// (tab separated, one row per gun/mercenary and level, '#' starts a comment line).
public class BaseGameData {
	/// <summary>
	/// Built on the first INSTANCE() call; later calls return the same tables.
	/// </summary>
	private static BaseGameData instance;

	public WeaponData weapon;
	public MercenaryData mercenary;

	public static BaseGameData INSTANCE() {
		if (instance == null) {
			instance = new BaseGameData();
			instance.weapon = new WeaponData(ReadRows("weapons"));
			instance.mercenary = new MercenaryData(ReadRows("mercenaries"));
		}
		return instance;
	}

	// rows grouped by their first column (one group per gun/mercenary)
	static List<List<float[]>> ReadRows(string name) {
		TextAsset asset = Resources.Load(name, typeof(TextAsset)) as TextAsset;
		List<List<float[]>> groups = new List<List<float[]>>();
		// Trim also removes the '\r' that CRLF files leave after the split on '\n'.
		foreach (string line in asset.text.Split('\n')) {
			string row = line.Trim();
			if (row.Length == 0 || row[0] == '#') {
				continue;
			}
			string[] cells = row.Split('\t');
			float[] values = new float[cells.Length];
			for (int i = 0; i < cells.Length; i++) {
				// InvariantCulture makes '.' the decimal separator whatever the device locale.
				values[i] = float.Parse(cells[i], CultureInfo.InvariantCulture);
			}
			// Only the previous row is compared, so rows of one gun must be contiguous: ids
			// 0,0,1,0 give three groups. The group index is the file order, not the id value.
			if (groups.Count == 0 || groups[groups.Count - 1][0][0] != values[0]) {
				groups.Add(new List<float[]>());
			}
			groups[groups.Count - 1].Add(values);
		}
		return groups;
	}
}

public class WeaponData {
	public WeaponDataItem[] weapons;

	// row: gun level cost dmg acc fRate reloadTime bingo clipNum bulletPrice bulletNum luckDmgAdd
	public WeaponData(List<List<float[]>> guns) {
		weapons = new WeaponDataItem[guns.Count];
		for (int i = 0; i < guns.Count; i++) {
			weapons[i] = new WeaponDataItem();
			// Read from the first level's row only.
			weapons[i].luckDmgAdd = guns[i][0][11];
			// Row order sets the level: level n is at index n-1, and the level column r[1] is not
			// read.
			weapons[i].levels = guns[i].ConvertAll(r => {
				WeaponProperty p = new WeaponProperty();
				p.cost = (int)r[2];
				p.dmg = r[3];
				p.acc = r[4];
				p.fRate = r[5];
				p.reloadTime = r[6];
				p.bingo = r[7];
				p.clipNum = (int)r[8];
				p.bulletPrice = (int)r[9];
				p.bulletNum = (int)r[10];
				return p;
			}).ToArray();
		}
	}

	// level 0 (not bought) has the stats of level 1
	public WeaponProperty property(int gunIndex, int level) {
		WeaponProperty[] levels = weapons[gunIndex].levels;
		// With 3 levels, level 0 and -1 map to index 0, and level 5 maps to index 2.
		return levels[Mathf.Clamp(level, 1, levels.Length) - 1];
	}
}

public class WeaponDataItem {
	public float luckDmgAdd;
	public WeaponProperty[] levels;
}

public class WeaponProperty {
	public int cost;
	public float dmg;
	public float acc;
	public float fRate;
	public float reloadTime;
	public float bingo;
	public int clipNum;
	public int bulletPrice;
	public int bulletNum;
}

public class MercenaryData {
	private List<CMercenaryProperty[]> mercenaries;

	// row: mercenary level costType(0 cash, 1 gold) cost survive proficiency headShot damage frate
	public MercenaryData(List<List<float[]>> rows) {
		mercenaries = rows.ConvertAll(levels => levels.ConvertAll(r => {
			CMercenaryProperty p = new CMercenaryProperty();
			p.costType = (int)r[2];
			p.cost = (int)r[3];
			p.survive = r[4];
			p.proficiency = r[5];
			p.headShot = r[6];
			p.damage = r[7];
			p.frate = r[8];
			return p;
		}).ToArray());
	}

	// level 0 (not hired) has the stats of level 1; cost of level n = price to reach it
	public CMercenaryProperty property(int mercenaryIndex, int level) {
		CMercenaryProperty[] levels = mercenaries[mercenaryIndex];
		return levels[Mathf.Clamp(level, 1, levels.Length) - 1];
	}

	/// <summary>
	/// The number of rows for that mercenary in mercenaries.txt.
	/// </summary>
	public int maxLevel(int mercenaryIndex) {
		return mercenaries[mercenaryIndex].Length;
	}
}

public class CMercenaryProperty {
	public int costType;
	public int cost;
	public float survive;
	public float proficiency;
	public float headShot;
	public float damage;
	public float frate;
}
