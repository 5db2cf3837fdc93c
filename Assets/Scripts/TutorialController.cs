using UnityEngine;

public class TutorialController : MonoBehaviour {
	public static TutorialController INSTANCE;
	public HelpItem[] items;
	
	// Use this for initialization
	void Awake () {
		INSTANCE = this;
		for(int i = 0; i < items.Length; i++){
			if(items[i] != null)
				items[i].index = i;
		}
	}
	
	// Update is called once per frame
	void Update () {
#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.A)){
			items[0].Show(true);
		}
		
		if(Input.GetKeyDown(KeyCode.S)){
			items[0].Hide();
		}
#endif
	}
	
	public void Show(){
		if(Profile.isTutorial == false || Profile.turorialIndex >= items.Length)
			return;
		Menu.SetTutorialTouchable(false);
		items[Profile.turorialIndex].Show(true);
		Profile.turorialIndex++;
		Profile.UpdateTutorial();
	}
}
