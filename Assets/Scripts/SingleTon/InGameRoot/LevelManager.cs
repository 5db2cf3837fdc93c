/*
 * Handles pause, resume, in-game payment and quit. DoPause saves the current state and freezes
 * time, and DoResume restores both. Each ignores a repeated call, so a second pause cannot
 * overwrite the saved state with Pause.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public const string MENU_SCENE = "_menu";

	bool isPaused;
	InGameState stateBeforePause;

	public void DoPause() {
		if (isPaused) {
			return;
		}
		isPaused = true;
		stateBeforePause = InGameRoot.state;
		InGameRoot.state = InGameState.Pause;
		Time.timeScale = 0f;
	}

	public void DoResume() {
		if (!isPaused) {
			return;
		}
		isPaused = false;
		InGameRoot.state = stateBeforePause;
		Time.timeScale = 1f;
	}

	public void PauseClick() {
		InGameRoot.instance.inGameUI.pauseMenu.Show();
	}

	public void PayGrenadePack() {
		DoPause();
		CPaymentUtil.Pay(CPAYIndex.BuyGrenadeInGame);
	}

	public void PayBloodPack() {
		DoPause();
		CPaymentUtil.Pay(CPAYIndex.BuyBloodInGame);
	}

	public void QuitLevel() {
		isPaused = false;
		// Time.timeScale is global and persists across scene loads, so it is set back to 1 before
		// the menu scene loads.
		Time.timeScale = 1f;
		CBundleResourcesManager.INSTANCE.DoReleaseAll();
		Application.LoadLevel(MENU_SCENE);
	}
}
