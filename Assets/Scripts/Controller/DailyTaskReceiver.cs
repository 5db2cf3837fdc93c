/*
 * Takes completion messages for the video and offerwall tasks, marks them claimable, saves, shows
 * a gold message, and refreshes the daily task panel only while it is active.
 */
using UnityEngine;

public class DailyTaskReceiver : MonoBehaviour {
	
	void VideoWatched() {
		Profile.todayVideoDailyTaskWatched = true;
		Finished(MessageBox.TAG_VUNGLE_WATCHED, 0);
	}
	
	void OfferwallFinished() {
		Profile.todayOfferwallDailyTaskFinished = true;
		Finished(MessageBox.TAG_OFFERWALL_FINISHED, Constants.DAILYTASK_OFFERWALL_GET);
	}
	
	private void Finished(int tag, int money) {
		Profile.UpdateDailyTask();
		MessageBox.INSTANCE.Show(tag, MessageBox.TYPE_GOLD, money);
		if(Menu.INSTANCE.dailytaskMenu.gameObject.activeInHierarchy) {
			Menu.INSTANCE.dailytaskMenu.Refresh();
		}
	}
}
