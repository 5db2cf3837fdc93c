/*
 * Top bar labels for cash, gold, grenades and blood boxes. Start fills only the groups whose
 * labels are assigned, and other code calls the update methods after values change.
 */
using UnityEngine;

public class TopBar : MonoBehaviour {
	public UILabel cashLabel;
	public UILabel goldLabel;
	public UILabel grenadeLabel;
	public UILabel bloodboxLabel;
	
	void Start() {
		if(cashLabel != null) {
			UpdateMoney();
		}
		if(grenadeLabel != null) {
			SetBloodGrenadeInfo();
		}
	}
	
	public void UpdateMoney() {
		cashLabel.text = Profile.cash.ToString();
		goldLabel.text = Profile.gold.ToString();
	}
	
	public void SetBloodGrenadeInfo() {
		grenadeLabel.text = Profile.grenadeNum.ToString();
		bloodboxLabel.text = Profile.bloodboxNum.ToString();
	}
}
