using System;
using UnityEngine;

// in focus priority order
public enum LevelAglusType {
	LEVEL_MAIN_LINE = 0,
	LEVEL_BRANCH_LINE = 1,
	LEVEL_BONUS_LINE = 2,
	LEVEL_RANDOM_LINE = 3
}

public enum LevelMode {
	LEVEL_BOSS = 0,
	LEVEL_CALL_BOSS = 1,
	LEVEL_RESCUE = 2,
	LEVEL_SURVIVE = 3
}

public class GameWordItem {
	public string missionName;
	// "chapter-n"
	public string missionIndex;
	public string description;
}

// A mission on the globe. A timed one (timeLimit > 0) counts down from the first Check.
public class StageData {
	public int point;
	public LevelAglusType levelAglusType;
	public LevelMode mode;
	public GameWordItem wordItem;
	public int goldReward;
	public int cashReward;
	public float timeLimit;
	// the seconds last shown; set it below 0 (or to 0) to have the next Check show the time again
	public float lastTime;

	private float startTime = -1f;

	public void Check(Action finishAction, Action<string> updateAction) {
		if (timeLimit <= 0f) {
			return;
		}
		float now = Time.realtimeSinceStartup;
		// The clock starts on the first Check. It restarts if the realtime clock ever reads
		// earlier than the start.
		if (startTime < 0f || now < startTime) {
			startTime = now;
		}
		// Rounded up: with a limit of 120 and 29.8 elapsed, 90.2 becomes 91 and shows "01:31". The
		// stage ends only when no part of a second is left.
		int left = Mathf.CeilToInt(timeLimit - (now - startTime));
		if (left <= 0) {
			// The stage is removed before finishAction runs, so the callback no longer finds it
			// through StageDataManager.
			StageDataManager.RemoveStageData(this);
			if (finishAction != null) {
				finishAction();
			}
			return;
		}
		// updateAction is called only when the whole-second value changes; left is at least 1
		// here.
		if (left != (int)lastTime) {
			lastTime = left;
			if (updateAction != null) {
				updateAction((left / 60).ToString("00") + ":" + (left % 60).ToString("00"));
			}
		}
	}
}
