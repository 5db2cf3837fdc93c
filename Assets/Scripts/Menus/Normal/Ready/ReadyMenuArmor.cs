/*
 * The armor box on the ready panel shows level and durability. Repair and upgrade clicks both go
 * through Buy, which checks in order: the unlock prompt if armor is locked, then a not-enough-cash
 * box, then the purchase confirmation. All prices are in cash.
 */
using UnityEngine;

public class ReadyMenuArmor : MonoBehaviour {
	private const int MAX_LEVEL = 10;
	private const int REPAIR_COST = 5;
	private const int UPGRADE_COST = 2000;
	
	public GameObject lockObj;
	public GameObject repairButton;
	public GameObject upgradeButton;
	public UILabel levelLabel;
	public UILabel bloodLabel;
	
	public void Refresh() {
		int maxBlood = Constants.ArmorBlood(Profile.armorLevel);
		lockObj.SetActive(Profile.isArmorLocked);
		repairButton.SetActive(RepairCost() > 0);
		upgradeButton.SetActive(Profile.armorLevel < MAX_LEVEL);
		levelLabel.text = "Lv." + Profile.armorLevel;
		bloodLabel.text = Profile.armorBlood + "/" + maxBlood;
	}
	
	private int RepairCost() {
		// Each missing point costs 5 cash, so with a maximum of 100 and 80 left the cost is (100 -
		// 80) * 5 = 100. At full durability this is 0, and Refresh hides the repair button.
		return (Constants.ArmorBlood(Profile.armorLevel) - Profile.armorBlood) * REPAIR_COST;
	}
	
	public void RepairClick() {
		Buy(MessageBox.TAG_REPAIR_ARMOR, RepairCost());
	}
	
	public void UpgradeClick() {
		// The price grows with the target level, so going from level 2 to level 3 costs 3 * 2000 =
		// 6000.
		Buy(MessageBox.TAG_UPGRADE_ARMOR, (Profile.armorLevel + 1) * UPGRADE_COST);
	}
	
	private void Buy(int tag, int cost) {
		if(Profile.isArmorLocked) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_UNLOCK_ARMOR);
		}else if(Profile.cash < cost) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, MessageBox.TYPE_CASH, cost);
		}else {
			MessageBox.INSTANCE.Show(tag, MessageBox.TYPE_CASH, cost);
		}
	}
}
