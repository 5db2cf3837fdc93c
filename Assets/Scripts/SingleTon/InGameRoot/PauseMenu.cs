/*
 * A pause overlay: Show pauses the level, and resume hides the overlay and resumes. While the exit
 * confirmation is open, resume and exit clicks are ignored. CloseExitDialog and ExitGameDirect
 * clear that state, and this object is passed to the message box as its last argument.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	bool exitDialogShown;

	public void Show() {
		InGameRoot.instance.levelManager.DoPause();
		gameObject.SetActive(true);
	}

	public void ResumeClick() {
		if (exitDialogShown) {
			return;
		}
		gameObject.SetActive(false);
		InGameRoot.instance.levelManager.DoResume();
	}

	public void ExitClick() {
		if (exitDialogShown) {
			return;
		}
		exitDialogShown = true;
		MessageBox.INSTANCE.Show(MessageBox.TAG_EXIT_FROM_PAUSE, 0, 0, 0, gameObject);
	}

	void CloseExitDialog() {
		exitDialogShown = false;
	}

	void ExitGameDirect() {
		exitDialogShown = false;
		InGameRoot.instance.levelManager.QuitLevel();
	}
}
