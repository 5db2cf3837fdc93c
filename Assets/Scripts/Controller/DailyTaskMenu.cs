/*
 * Daily task panel with four rows: an enemy kill tier, a mission tier, a video task and an
 * offerwall task. Refresh picks each row's task from the profile indexes, ClaimableCount counts
 * the rewards ready for the start page tip, and Claim pays out through Profile, advances or clears
 * the task, saves and redraws. Row buttons reach Claim and Go through the delegates hooked up in
 * Awake.
 */
using Lantevan.Tools;
using UnityEngine;

public class DailyTaskMenu : PanelMenu {
	public DailyTaskItem[] items;
	
	protected override void Awake() {
		base.Awake();
		for(int i=0; i<items.Length; i++) {
			items[i].claimBtnClickDelegate += Claim;
			items[i].goBtnClickDelegate += Go;
		}
	}
	
	public override void Show() {
		base.Show();
		Refresh();
		for(int i=0; i<items.Length; i++) {
			items[i].ShowDelay(i * 0.1f);
		}
	}
	
	public override void Hide() {
		base.Hide();
		for(int i=0; i<items.Length; i++) {
			items[i].Hide();
		}
	}
	
	public void Refresh() {
		// Once all four tiers are claimed the index reaches 4, and the row keeps showing Enemy_4.
		items[0].type = (DailyTaskType)Mathf.Min(Profile.todayEnemyDailyTaskIndex, 3);
		items[1].type = DailyTaskType.Mission_1 + Mathf.Min(Profile.todayMissionDailyTaskIndex, 3);
		items[2].type = DailyTaskType.Video;
		items[3].type = DailyTaskType.Offerwall;
		for(int i=0; i<items.Length; i++) {
			items[i].Refresh();
		}
	}
	
	public static int ClaimableCount() {
		int count = 0;
		int enemy = Profile.todayEnemyDailyTaskIndex;
		int mission = Profile.todayMissionDailyTaskIndex;
		// The check against 4 keeps the index inside the four-entry require arrays once every tier
		// is claimed.
		if(enemy < 4 && Profile.todayEnemyKill >= Constants.DAILYTASK_ENEMY_REQUIRE[enemy]) count++;
		if(mission < 4 && Profile.todayMissionFinished >= Constants.DAILYTASK_MISSION_REQUIRE[mission]) count++;
		if(Profile.todayVideoDailyTaskWatched) count++;
		if(Profile.todayOfferwallDailyTaskFinished) count++;
		return count;
	}
	
	private void Claim(DailyTaskType type) {
		// Enum order picks the branch: 0 to 3 are enemy tiers, 4 to 7 mission tiers, 8 the video,
		// and anything else the offerwall.
		if(type < DailyTaskType.Mission_1) {
			Profile.UpdateCash(Constants.DAILYTASK_ENEMY_GET[(int)type]);
			Profile.todayEnemyDailyTaskIndex++;
		}else if(type < DailyTaskType.Video) {
			Profile.UpdateGold(Constants.DAILYTASK_MISSION_GET[type - DailyTaskType.Mission_1]);
			Profile.todayMissionDailyTaskIndex++;
		}else if(type == DailyTaskType.Video) {
			Profile.UpdateGold(Constants.DAILYTASK_VIDEO_GET);
			Profile.todayVideoDailyTaskWatched = false;
		}else {
			Profile.UpdateGold(Constants.DAILYTASK_OFFERWALL_GET);
			Profile.todayOfferwallDailyTaskFinished = false;
		}
		Profile.UpdateDailyTask();
		Menu.INSTANCE.topbar.UpdateMoney();
		AudioManager.INSTANCE.Play("blue_btn");
		Refresh();
	}
	
	private void Go(DailyTaskType type) {
		if(type == DailyTaskType.Video) {
			VungleAndroidPlugin.playAd();
		}else {
			CPaymentUtil.CallMethod("ShowOfferwall");
		}
	}
}
