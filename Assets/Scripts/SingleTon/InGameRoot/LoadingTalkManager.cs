/*
 * Shows the common loading panel, optionally with typed dialogue. It waits until the dialogue has
 * been dismissed and the caller's finish check passes. It then hides the panel unless keepPanel is
 * set and runs the end action. The waiting is handed to a new CObjectLoader object created for
 * each call.
 */
using System;
using UnityEngine;

public delegate bool LoadFinishCheck();

public enum CLoadingType {
	ShowCircle,
	ShowMapBg
}

public static class TalkManager {
	public static int typeSpeed = 30;
}

public class LoadingTalkManager : MonoBehaviour {

	public CommonPanelManager panel;
	bool talking;

	public void Show(CLoadingType type, string text, Action startAction, LoadFinishCheck finishCheck, Action endAction, bool keepPanel) {
		panel.SetVisible(true);
		panel.HideAllItem();
		if (type == CLoadingType.ShowMapBg) {
			panel.ShowMapBg();
			panel.ShowCircleOnMapBg();
		} else {
			panel.ShowLoadingCircle();
		}
		// Null or empty text means there is no dialogue to wait on. Otherwise both a panel click
		// and a skip call EndTalk, which clears talking and lets the wait condition pass.
		talking = !string.IsNullOrEmpty(text);
		if (talking) {
			panel.ShowCover();
			panel.ShowButton();
			panel.SetClickListener(EndTalk);
			panel.SetSkipAction(EndTalk);
			panel.SetTextWithType(text);
		} else {
			panel.ClearText();
		}
		if (startAction != null) {
			startAction();
		}
		CObjectLoader loader = new GameObject("LoadingTalkLoader").AddComponent<CObjectLoader>();
		loader.SetUp(() => {
			// The caller's check is evaluated only once the dialogue has ended.
			return !talking && finishCheck();
		}, () => {
			if (!keepPanel) {
				panel.HideAllItem();
				panel.SetVisible(false);
			}
		}, () => {
			if (endAction != null) {
				endAction();
			}
		});
	}

	void EndTalk() {
		talking = false;
	}
}
