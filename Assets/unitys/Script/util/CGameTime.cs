using UnityEngine;

public class CGameTime : MonoBehaviour {


	private float time = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){

		time = GUILayout.HorizontalSlider (time, 0.1f, 2, GUILayout.Width (300));
		// Applied on every GUI pass, so the slider's 0.1 to 2 value overrides any timeScale set
		// elsewhere.
		Time.timeScale = time;
	}
}
