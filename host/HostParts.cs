// Host-side scene parts the editor scenes held that are not the game's scripts: NGUI's button message, the ad module's
// start, and the calls the missing gameplay makes into the game scene's panels (driven by `send InGameRoot METHOD`).
using System.Collections;
using Lantevan.BannerAd;
using UnityEngine;

// What NGUI's UIButtonMessage does in the real scenes: OnClick (or OnPress down) → target.SendMessage(functionName).
public class ButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;
	public bool onPress;

	void OnClick() {
		if (!onPress) Send();
	}

	void OnPress(bool isDown) {
		if (onPress && isDown) Send();
	}

	void Send() {
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// The game start of the ad module: settings, then the ads, then the feature ad.
public class AdBoot : MonoBehaviour {
	public GameAdShow show;

	IEnumerator Start() {
		FTAdGlobalSetting.LoadSetting();
		while (!FTAdGlobalSetting.isDone) yield return null;
		yield return FTGameAdLoader.StartLoad();
		while (!FTGameAdLoader.isDone) yield return null;
		show.Show();
	}
}

// The gameplay's calls into the game scene's panels and effects (that gameplay is not in the scripts).
public class HostGame : MonoBehaviour {
	public GameStartAlert alert;
	public ComboEffect combo;
	public EndMessageBox end;
	public CProgress progress;
	public CTogleSprite toggle;
	public GameObject slider;

	static InGameUI UI { get { return InGameRoot.instance.inGameUI; } }

	void Kill() {
		RuntimeProfile.comboNum++;
		combo.ShowCombo(3f);
	}

	void ComboEnd() {
		combo.Dismiss();
	}

	void StartAlert() {
		alert.Show(() => Debug.Log("start alert end"));
	}

	void BuyPanel() {
		UI.inGameBuyGrenadeBlood.Show();
	}

	void Fail() {
		UI.successFail.ShowRevive();
	}

	void LevelUp(int tag) {
		end.Show(tag, 5, 1000, 3);
	}

	void Tip(int type) {
		end.ShowForTip((CTipType)type, 1, 0);
	}

	void Talk(string text) {
		InGameRoot.instance.loadingTalkManager.Show(CLoadingType.ShowMapBg, text, null, () => true, () => Debug.Log("talk end"), false);
	}

	void Gift() {
		GiftBox.INSTANCE.ShowGift();
	}

	void Progress(float p) {
		progress.SetProgress(p);
	}

	void Toggle(int on) {
		toggle.SetStatus(on != 0);
	}

	void TimeSlider() {
		slider.SetActive(!slider.activeSelf);
	}
}
