/*
 * A mercenary panel in which a row of check boxes picks one mercenary, and Refresh redraws the
 * stat bars, name, level, next cost and buy button for that pick. The pick is stored in the shared
 * static Constants.MERCENARY_CHECKED_INDEX, so it survives hiding the panel, and
 * MercenaryMenuController's buy click reads it from there. Refresh runs on Show, on each new pick
 * and after an upgrade finishes.
 */
using UnityEngine;

public class MercenaryMenu : PanelMenu {
	public UISimpleCheckBox[] items;
	public ScaleProperBar[] bars;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel costLabel;
	public GameObject buyButton;
	
	protected override void Awake() {
		base.Awake();
		for(int i=0; i<items.Length; i++) {
			// The loop variable is copied so each lambda captures its own index instead of the
			// final value of i.
			int index = i;
			items[i].checkDelegate += () => Check(index);
		}
		for(int i=0; i<bars.Length; i++) {
			bars[i].maxLength = 220;
		}
	}
	
	public override void Show() {
		base.Show();
		Refresh();
	}
	
	private void Check(int index) {
		Constants.MERCENARY_CHECKED_INDEX = index;
		Refresh();
	}
	
	public void Refresh() {
		int index = Constants.MERCENARY_CHECKED_INDEX;
		for(int i=0; i<items.Length; i++) {
			items[i].SetChecked(i == index);
		}
		
		MercenaryData data = BaseGameData.INSTANCE().mercenary;
		int level = Profile.mercenary_level[index];
		CMercenaryProperty prop = data.property(index, level);
		CMercenaryProperty next = data.property(index, level + 1);
		// Each bar gets a fraction of its 220 length. For example, survive 100 gives 100/200 =
		// 0.5, and proficiency 67 gives (67 - 37.5) / 58.5 ≈ 0.5.
		bars[0].SetValue(prop.survive / 200f);
		bars[1].SetValue((prop.proficiency - 37.5f) / 58.5f);
		bars[2].SetValue(prop.headShot / 22f);
		bars[3].SetValue(Mathf.Pow(prop.damage, 0.7f) / Mathf.Pow(765, 0.7f));
		// This mapping is inverse: frate 150 fills the bar and frate 300 fills half of it, so a
		// smaller frate shows a longer bar.
		bars[4].SetValue(150f / prop.frate);
		
		bool isMax = level >= data.maxLevel(index);
		bool isLocked = Profile.mercenary_isLocked[index];
		nameLabel.text = Constants.MERCENARY_NAMES[index];
		// Locked takes priority over level, so a locked mercenary shows the locked text whatever
		// its level. Otherwise level 0 or below shows the not-hired text, and any other level
		// shows Lv.N.
		levelLabel.text = isLocked ? "未解锁" : (level <= 0 ? "未雇佣" : "Lv." + level);
		// At max level the text is fixed. Otherwise it shows the next level's cost with a C suffix
		// for cash and a G suffix for any other cost type, so 500 cash shows "500 C".
		costLabel.text = isMax ? "MAX" : next.cost + (next.costType == MessageBox.TYPE_CASH ? " C" : " G");
		buyButton.SetActive(!isLocked && !isMax);
	}
	
	public void UpgradeMercenaryEnd() {
		Profile.UpdateMercenary();
		Refresh();
		AudioManager.INSTANCE.Play("gun_upgrade");
	}
}
