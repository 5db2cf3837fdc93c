/*
 * A spinning mission marker: SetMission stores the stage and tints the sprite red for main-line,
 * yellow for branch-line and blue otherwise. A click passes the data to
 * StageDataManager.selectData and loads the game scene.
 */
using UnityEngine;

public class CMissionItem : MonoBehaviour {
	
	public StageData data;


	private Vector3 dir;
	private UISprite sprite;
	// Use this for initialization
	void Awake(){
		dir  = new Vector3(0,0,20);
		sprite = GetComponent<UISprite> ();
	}
	void Start () {


	}

	public void SetMission(StageData data){

		sprite.color = Color.blue;
		if (data.levelAglusType == LevelAglusType.LEVEL_MAIN_LINE) {
			sprite.color = Color.red;
		}
		else if(data.levelAglusType == LevelAglusType.LEVEL_BRANCH_LINE){
			sprite.color = Color.yellow;

		}
		
		this.data = data;
	}
	
	/// <summary>
	/// Static, so the first click on any marker blocks all the others; this class never clears it.
	/// </summary>
	public static bool isClicked = false;
	void Click(){
		if (!isClicked) {
			isClicked = true;
			Debug.Log("click data:" + data.levelAglusType);
			StageDataManager.selectData = data;
			data = null;
			Application.LoadLevel("game");
		}
	}
	// Update is called once per frame
	void Update () {
		transform.Rotate(dir);
	}
}
