/*
 * Help bubble that registers itself on Awake and starts hidden unless it was already shown. A
 * click hides it and forwards OnClick to its target. As a tutorial step it restores tutorial
 * touch, ends the tutorial after the last step, saves, and schedules the next step; otherwise it
 * marks its hint as seen.
 */
using UnityEngine;

public class HelpItem : MonoBehaviour {
	public HelpType helpType;
	public GameObject target;
	public float nextDelay = -1f;
	
	[HideInInspector]
	public int index = -1;
	
	private bool isTutorialStep;
	private bool isShown;
	
	void Awake() {
		HelpController.Register(this);
		if(!isShown) {
			gameObject.SetActive(false);
		}
	}
	
	public void Show(bool isTutorialStep) {
		this.isTutorialStep = isTutorialStep;
		isShown = true;
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		isShown = false;
		gameObject.SetActive(false);
	}
	
	void OnClick() {
		Hide();
		if(isTutorialStep) {
			Menu.SetTutorialTouchable(true);
			if(index >= TutorialController.INSTANCE.items.Length - 1) {
				Profile.isTutorial = false;
			}
			Profile.UpdateTutorial();
			if(Profile.isTutorial && nextDelay >= 0f) {
				TutorialController.INSTANCE.Invoke("Show", nextDelay);
			}
		}else {
			HelpController.SetShown(helpType);
		}
		if(target != null) {
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
