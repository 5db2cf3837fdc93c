/*
 * Loads a scene by name straight through Application.LoadLevel.
 */
using UnityEngine;

public static class LoadingScene {
	
	public static void ShowLoadLevel(string levelName) {
		Application.LoadLevel(levelName);
	}
}
