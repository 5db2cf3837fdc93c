/*
 * Renders one mission marker whose three rings expand and fade in a loop. The whole marker fades,
 * shrinks and loses its colliders as its forward axis turns away from world forward. SetStageData
 * fills the label and icon from a stage and sizes the label collider. A click raises the point
 * delegate and makes this stage the selected one. Each frame the marker also polls its stage,
 * showing time text on the label and rebuilding all points when the stage finishes.
 */
using UnityEngine;

public class MissionMenuPoint : MonoBehaviour {
	
	const float growSpeed = 0.5f;
	const float minScale = 0.5f;
	static Vector3 maxCircleSize = new Vector3(100,100,1);
	static Vector3 minCircleSize = new Vector3(1,1,1);
	
	static Quaternion spinRot = new Quaternion(0,0,0,1);
	
	static Color bossColor = new Color(0.9f,0.4f,0);
	static Color normalColor = Color.white;
	static Color mainColor = new Color(1,0.9f,0.4f);
	
	public int index;

	public Transform ballTransform;
	public UISprite[] circles;
	public UISprite point;
	public Transform spinTrans;
	public UISprite line;
	public UILabel label;
	public UISprite icon;
	public UISprite iconBorder;

	Collider[] colliders;
	public BoxCollider textCollider;
	float[] circleAlphas;
	
	StageData stageData;
	
	/// <summary>
	/// This is the cosine between this object's forward axis and world forward: 1 when facing, 0
	/// when side-on, and negative when facing away.
	/// </summary>
	float _alpha{
		get{
			return Vector3.Dot(transform.forward,Vector3.forward);
		}
	}
	
	public MissionMenuPointDelegate pointClickDelegate;
	
	void Awake () {
		// The rings are staggered by a third so that they stay out of phase.
		circleAlphas = new float[3]{0f,0.33f,0.66f};
		label.transform.localPosition =  new Vector3(3,-30,-20);
		colliders = GetComponentsInChildren<Collider>(true);
	}
	
	void Update () {
		//update all value
		for(int i=0;i<circleAlphas.Length;i++){
			// Each ring's phase grows by 0.5 per second and wraps from 1 back to 0, so one cycle
			// takes two seconds while the scale lerps from 1 to 100.
			circleAlphas[i]+=Time.deltaTime*0.5f;
			if(circleAlphas[i]>=1)circleAlphas[i]-=1;
			circles[i].transform.localScale = Vector3.Lerp(minCircleSize,maxCircleSize,circleAlphas[i]);
		}
		

		float currentAlpha = _alpha;
		// Markers that are side-on or facing away cannot be clicked.
		if(currentAlpha<=0){
			SetCollider(false);
		}else{
			SetCollider(true);
		}
		
		SetAlpha(currentAlpha);
		
		if(stageData != null)stageData.Check(FinishedAction,UpdateAction);
	}
	
	void FinishedAction(){
		Menu.INSTANCE.missionMenu.points.SetPointDisplay();
	}
	
	void UpdateAction(string time){
		label.text = time;
	}
	
	public void ResetRot(){
		spinTrans.rotation = spinRot;
	}
	
	void SetAlpha(float alpha){
		// Clamping makes a marker facing away fully transparent instead of giving it a negative
		// alpha.
		alpha = Mathf.Clamp01(alpha);
		for(int i=0;i<circleAlphas.Length;i++){
			// Ring alpha falls with the square of the remaining phase. For example, phase 0.5 on a
			// fully facing marker gives 0.25.
			circles[i].alpha = (1-circleAlphas[i])*(1-circleAlphas[i])*alpha;
		}
		point.alpha = alpha;
		line.alpha = alpha;
		label.alpha = alpha;
		icon.alpha = alpha;
		iconBorder.alpha = alpha;
		// The scale runs from 0.5 at alpha 0 up to 1 at alpha 1.
		float sc = minScale*alpha+minScale;
		transform.localScale = new Vector3(sc,sc,sc);
	}
	
	void SetCollider(bool enabled){
		for(int i=0;i<colliders.Length;i++){
			colliders[i].enabled = enabled;
		}
	}
	
	public void SetStageData (StageData data){
		stageData = data;

		
		label.text = data.wordItem.missionName.ToLower();
		
		// The width is measured after the text is set. The collider is centred at half that width
		// and made just as wide, so it covers the new text.
		float width = label.relativeSize.x;
		
		textCollider.center = new Vector3(width/2,0,-1);
		textCollider.size = new Vector3(width,1.2f,0);
		switch(stageData.levelAglusType){
		case LevelAglusType.LEVEL_MAIN_LINE:
			icon.spriteName = "icon_mission_main";
			icon.color = mainColor;
			break;
		case LevelAglusType.LEVEL_BRANCH_LINE:
			icon.spriteName = "icon_mission_sub";
			icon.color = normalColor;
			break;
		case LevelAglusType.LEVEL_BONUS_LINE:
			icon.spriteName = "icon_mission_bonus";
			icon.color = normalColor;
			break;
		case LevelAglusType.LEVEL_RANDOM_LINE:
			icon.spriteName = "icon_mission_random";
			icon.color = normalColor;
			break;
		}
		icon.MakePixelPerfect();
		
		// Boss modes replace the line colour chosen above with boss orange; other modes keep the
		// line colour.
		switch(stageData.mode){
		case LevelMode.LEVEL_BOSS:
		case LevelMode.LEVEL_CALL_BOSS:
			icon.color = bossColor;
			break;
		case LevelMode.LEVEL_SURVIVE:
			break;
		case LevelMode.LEVEL_RESCUE:
			break;
		}
		
		// Sets lastTime to -2 and checks at once, so the label gets its time text immediately.
		if(stageData != null)stageData.lastTime=-2;
		if(stageData != null)stageData.Check(FinishedAction,UpdateAction);
	}
	
	public void MissionClick(){
		
		AudioManager.INSTANCE.Play("choose_mission");
		
		if(pointClickDelegate != null)pointClickDelegate(this);
		// The delegate runs before selectData changes, so its handlers still see the previous
		// selection.
		StageDataManager.selectData = stageData;
		
		HelpController.Hide(HelpType.FPRANDOM);
		// The accept hint is shown only while its shown flag is still false.
		if(!Profile.helpShown[(int)HelpType.FPMissionAccept]){
			HelpController.Show(HelpType.FPMissionAccept);
		}
	}
	
	public delegate void MissionMenuPointDelegate(MissionMenuPoint point);
}
