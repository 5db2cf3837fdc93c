/*
 * Keeps the globe's missions keyed by point number. The static constructor loads them, and calling
 * Load reloads them. After loading, selectData holds the stage with the lowest line type.
 * StageData.Check removes a timed stage through RemoveStageData when its time runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The missions on the globe, from Resources/stages.txt (tab separated, '#' starts a comment line):
// point type mode missionIndex missionName goldReward cashReward timeLimit(seconds, 0 = none) description
public static class StageDataManager {
	public static StageData selectData;

	private static Dictionary<int, StageData> stages;

	static StageDataManager() {
		Load();
	}

	public static void Load() {
		stages = new Dictionary<int, StageData>();
		TextAsset asset = Resources.Load("stages", typeof(TextAsset)) as TextAsset;
		foreach (string line in asset.text.Split('\n')) {
			string row = line.TrimEnd('\r');
			// TrimEnd drops the carriage return of CRLF files. A row needs all nine cells, and a
			// repeated point replaces the earlier row.
			if (row.Trim().Length == 0 || row[0] == '#') {
				continue;
			}
			string[] cells = row.Split('\t');
			StageData data = new StageData();
			data.point = int.Parse(cells[0]);
			data.levelAglusType = (LevelAglusType)Enum.Parse(typeof(LevelAglusType), cells[1]);
			data.mode = (LevelMode)Enum.Parse(typeof(LevelMode), cells[2]);
			data.wordItem = new GameWordItem();
			data.wordItem.missionIndex = cells[3];
			data.wordItem.missionName = cells[4];
			data.goldReward = int.Parse(cells[5]);
			data.cashReward = int.Parse(cells[6]);
			data.timeLimit = float.Parse(cells[7], System.Globalization.CultureInfo.InvariantCulture);
			data.wordItem.description = cells[8];
			stages[data.point] = data;
		}
		selectData = null;
		foreach (StageData data in stages.Values) {
			// Strict less-than keeps the stage met first when types tie; types 2, 0, 1 pick the 0.
			// An empty file leaves selectData null.
			if (selectData == null || data.levelAglusType < selectData.levelAglusType) {
				selectData = data;
			}
		}
	}

	public static StageData GetStageData(int index) {
		StageData data;
		stages.TryGetValue(index, out data);
		return data;
	}

	public static bool IsStageDataIn(int index) {
		return stages.ContainsKey(index);
	}

	public static void SelectStageData(int index) {
		selectData = GetStageData(index);
	}

	public static void RemoveStageData(StageData data) {
		// Only the stored instance is removed, so a StageData kept from before a reload cannot
		// remove the new entry at its point.
		if (GetStageData(data.point) == data) {
			stages.Remove(data.point);
		}
	}
}
