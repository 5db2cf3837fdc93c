/*
 * Runs the revive-or-fail choice. ShowRevive pauses and offers either a 20-gold revive or a
 * not-enough-money box, and goldToPay remembers the pending gold charge. DoRevive takes that
 * charge once, hides the fail view, resumes, and sets the state to Game. PayRevive clears the
 * charge and starts a paid revive. ShowFail shows the fail view, resumes time, and sets the state
 * to Processing.
 */
using UnityEngine;

public class SuccessFailControll : MonoBehaviour {

	const int REVIVE_COST = 20;

	public GameObject failObj;
	int goldToPay;

	public void ShowRevive() {
		InGameRoot.instance.levelManager.DoPause();
		if (Profile.gold >= REVIVE_COST) {
			goldToPay = REVIVE_COST;
			MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_REVIVE, MessageBox.TYPE_GOLD, REVIVE_COST, 0, gameObject);
		} else {
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_IN_GAME, MessageBox.TYPE_GOLD, REVIVE_COST, 0, gameObject);
		}
	}

	public void PayRevive() {
		// Clearing the charge means a revive granted through payment takes no gold in DoRevive.
		goldToPay = 0;
		InGameRoot.instance.levelManager.DoPause();
		CPaymentUtil.Pay(CPAYIndex.ReviveInGame);
	}

	public void DoRevive() {
		if (goldToPay > 0) {
			Profile.UpdateGold(-goldToPay);
			goldToPay = 0;
		}
		failObj.SetActive(false);
		InGameRoot.instance.levelManager.DoResume();
		InGameRoot.state = InGameState.Game;
	}

	public void CancelRevive() {
		ShowFail();
	}

	void OnQuitNoMoney() {
		ShowFail();
	}

	void ShowFail() {
		goldToPay = 0;
		failObj.SetActive(true);
		InGameRoot.instance.levelManager.DoResume();
		InGameRoot.state = InGameState.Processing;
	}

	public void QuitClick() {
		InGameRoot.instance.levelManager.QuitLevel();
	}
}
