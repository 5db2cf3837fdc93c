// Gun progress; the levels and bullets live in Profile (saved by Profile.UpdateWeapon).
public static class GunData {
	// by WeaponMenuItem.uiIndex
	public static bool[] gunsRecommand = {false, false, false, true, false, false, false, false, false, false, true, false, false, false};

	// -1 locked, 0 not bought, 1..gunMaxLevel
	public static int[] gunLevel {
		// Returns Profile's own array, so writes through it change Profile but are stored only by
		// Profile.UpdateWeapon.
		get { return Profile.gunLevel; }
	}

	public static int GetGunLevel(int gunIndex) {
		return Profile.gunLevel[gunIndex];
	}

	public static bool IsGunUnlocked(int gunIndex) {
		// Both 0 (not bought) and -1 (locked) count as not unlocked.
		return Profile.gunLevel[gunIndex] > 0;
	}

	public static bool IsGunLocked_deprecate(int gunIndex) {
		return Profile.gunLevel[gunIndex] < 0;
	}

	// a bought gun comes with three clips
	public static void upgradeGun(int gunIndex) {
		int level = Profile.gunLevel[gunIndex];
		// At the top level nothing changes and nothing is saved.
		if (level >= gunMaxLevel(gunIndex)) {
			return;
		}
		Profile.gunLevel[gunIndex] = level + 1;
		if (level == 0) {
			// Only on buying (0 to 1): a level-1 clipNum of 30 gives 90 bullets. Going from -1 to
			// 0 adds none.
			Profile.gunBullets[gunIndex] += BaseGameData.INSTANCE().weapon.property(gunIndex, 1).clipNum * 3;
		}
		Profile.UpdateWeapon();
	}

	// cash to go from level to level + 1 (level 0: the price of the gun), 0 at the top
	public static int gunUpgradeCost(int gunIndex, int level) {
		if (level >= gunMaxLevel(gunIndex)) {
			return 0;
		}
		// The cost stored on the next level's row, so level 0 returns the buying price.
		return BaseGameData.INSTANCE().weapon.property(gunIndex, level + 1).cost;
	}

	public static int gunMaxLevel(int gunIndex) {
		return BaseGameData.INSTANCE().weapon.weapons[gunIndex].levels.Length;
	}

	public static int totalBullet(int gunIndex) {
		return Profile.gunBullets[gunIndex];
	}

	public static void addBullet(int gunIndex, int bulletNum) {
		Profile.gunBullets[gunIndex] += bulletNum;
		Profile.UpdateWeapon();
	}
}
