/*
 * Start page panel. On show it hides the accept button, shows settings and the mission map, sets
 * the claimable daily task count, and offers the random mission hint until it has been seen. On
 * hide it closes those and its hints.
 */
using UnityEngine;

public class FirstpageMenu : PanelMenu {
	public GameObject acceptButton;
	public FirstpageSettingsController settings;
	public FirstpageNumTip dailyTaskTip;
	
	public override void Show() {
		base.Show();
		acceptButton.SetActive(false);
		settings.Show();
		dailyTaskTip.SetNum(DailyTaskMenu.ClaimableCount());
		Menu.INSTANCE.missionMenu.Show();
		if(Menu.INSTANCE.missionMenu.points.IsRandomMissionExist() && !Profile.helpShown[(int)HelpType.FPRANDOM]) {
			HelpController.Show(HelpType.FPRANDOM);
		}
	}
	
	public override void Hide() {
		base.Hide();
		settings.Hide();
		Menu.INSTANCE.missionMenu.Hide();
		HelpController.Hide(HelpType.FPRANDOM);
		HelpController.Hide(HelpType.FPMissionAccept);
	}
	
	public void ShowAccept() {
		acceptButton.SetActive(true);
	}
	
	public void HideAccept() {
		acceptButton.SetActive(false);
	}
}
