/*
 * Manages the mission points on a rotating view. Touchpad drags add to a rotation speed that
 * decays over time, on top of a constant automatic spin. SetPointDisplay shows a point only where
 * StageDataManager reports stage data for that slot. Clicking a point selects its stage, hides the
 * view and fires checkEndDelegate. Show focuses a point, preferring the last one selected and
 * otherwise the stage with the lowest line type.
 */
using UnityEngine;

public class MissionMenuPointController : MonoBehaviour {
	
	/// <summary>
	/// The horizontal drag speed is multiplied by this before it turns the view about world Y.
	/// </summary>
	const float sensitiveX = 3.5f;
	const float sensitiveY = 2f;
	const float baseMaxSpeed = 120;
	const float smoothBaseAcc = 0.2f;
	const float smoothResistance = 150;
	const float minSmoothResistance = 0.5f;
	
	public TweenUIPanel panelTweener;
	Vector2 rotateSpeed = Vector2.zero;
	public MissionMenuPointNew[] points;
	MissionMenuPointNew nowCheckedPoint;
	bool isToHide;
	public System.Action checkEndDelegate;
	
	static Vector2 autoRotateSpeed = new Vector2(-1.5f,-0.7f);
	/// <summary>
	/// This is static, so the last chosen point is kept across openings of the menu.
	/// </summary>
	static int selectedPointIndex = -1;
	
	public static int targetIndex = -1;
	
	void Awake () {
		for(int i=0;i<points.Length;i++){
			// Every point reports its clicks to this controller.
			points[i].pointClickDelegate += MissionMenuPointClick;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Drag deltas from the menu touchpad feed rotateSpeed.
		Menu.INSTANCE.touchpad.dragDelegate += MenuTouchpadDrag;
		SetPointDisplay();
	}
	
	// Update is called once per frame
	void Update () {
		ApplyRotate();
	}
	
	
	public void Show(){
		gameObject.SetActive(true);
		nowCheckedPoint = null;
		panelTweener.ResetFactor();
		panelTweener.Play(true);
		
		SetToPoint();
		
		rotateSpeed = Vector2.zero;
	}
	
	public void Hide(){
		isToHide = true;
		panelTweener.Play(false);
	}
	
	public void Fade(){
		isToHide = false;
		panelTweener.Play(false);
	}
	
	public void ResetFactor(){
		panelTweener.ResetFactor();
	}
	 
	void ApplyRotate(){
		// All rotation, automatic and dragged, is frozen during the tutorial.
		if(Profile.isTutorial)return;
		// Drag y times 2 plus the auto y value turns the view about world X, and drag x times 3.5
		// plus the auto x value turns it about world Y, in degrees per second. With no drag this
		// gives -0.7 and -1.5 degrees per second.
		transform.Rotate(new Vector3(rotateSpeed.y*2+autoRotateSpeed.y,rotateSpeed.x * sensitiveX + autoRotateSpeed.x,0)*Time.smoothDeltaTime,Space.World);
		
		float magni =rotateSpeed.magnitude;
		if(magni>0){
			// Deceleration grows with speed, from 0.5 per second near rest up to 150 per second at
			// the 120 cap. For example, a speed of 60 decays at 75.25 per second.
			float minSmooth = Mathf.Lerp(minSmoothResistance,smoothResistance,magni/baseMaxSpeed);
			float newMagni = Mathf.Max(magni - minSmooth*Time.smoothDeltaTime,0);
			// Rescaling the whole vector keeps its direction and only shrinks its length, which
			// never drops below zero.
			rotateSpeed *= newMagni/magni;
		}
	}
	
	public bool isChecked{
		get{
			return nowCheckedPoint!=null;
		}
	}
	
	public void ReleaseCheck(){
		if(nowCheckedPoint!=null){
			nowCheckedPoint.gameObject.SetActive(true);
			nowCheckedPoint = null;
		}
	}
	
	public void CheckEnd(){
		Menu.SetTouchable(true);
		// Touch input is turned back on here, so the lock set in the click handler lasts only
		// through the selection.
		Hide();
		if(checkEndDelegate != null)checkEndDelegate();
	}
	
	public void FadeEnd(){
		float fadeProgress = panelTweener.alpha;
		// Alpha above 0.5 counts as shown and below 0.5 as hidden. Fade leaves isToHide false, so
		// a fade does not deactivate the view.
		if(fadeProgress>0.5f){
			ShowEnd();
		}else if(fadeProgress<0.5f){
			HideEnd();
		}
		
	}
	
	void ShowEnd(){}
	void HideEnd(){
		if(isToHide)gameObject.SetActive(false);
	}
	
	void MissionMenuPointClick(MissionMenuPointNew point){
		// Further clicks are ignored while a point is held.
		if(isChecked)return;
		Menu.SetTouchable(false);
		selectedPointIndex = point.index;
		nowCheckedPoint = point;
		
		StageDataManager.SelectStageData(point.index);
		
		CheckEnd();
	}
	
	void SetToPoint(){
		// The previous choice is reused if its stage still exists.
		if(selectedPointIndex>=0 && StageDataManager.GetStageData(selectedPointIndex) != null){
			SetToPoint(points[selectedPointIndex]);
			return;
		}
		// focus point
		int pointCount = points.Length;
		
		targetIndex = -1;
		for(int i=0;i<pointCount;i++){
			StageData data = StageDataManager.GetStageData(i);
			
			if(data == null)continue;
			if(targetIndex < 0){
				targetIndex=i;
			}else{
				StageData oldData = StageDataManager.GetStageData(targetIndex);
				// The lower underlying enum value wins, and a tie keeps the earlier index. For
				// example, if points 2 and 5 hold stages of the same line type, point 2 stays the
				// target.
				if(data.levelAglusType<oldData.levelAglusType){//focus 对象是最优先级
					targetIndex=i;
				}
			}
		}
		
		if(targetIndex>=0){
			SetToPoint(points[targetIndex]);
		}
	}
	
	public bool IsRandomMissionExist(){
		int pointCount = points.Length;
		
		for(int i=0;i<pointCount;i++){
			StageData data = StageDataManager.GetStageData(i);
			
			if(data!=null && data.levelAglusType == LevelAglusType.LEVEL_RANDOM_LINE)return true;
		}
		
		return false;
	}
	
	void SetToPoint(MissionMenuPointNew point){
		selectedPointIndex = point.index;
		// Focusing records the index and makes the point visible; the view's rotation is left
		// unchanged.
		point.gameObject.SetActive(true);
	}
	
	public void SetPointDisplay(){
		for(int i=0,maxi=points.Length;i<maxi;i++){
			// A point whose slot has no stage data is hidden, so it cannot be clicked.
			if(StageDataManager.IsStageDataIn(i)){
				points[i].SetStageData(StageDataManager.GetStageData(i));
				points[i].gameObject.SetActive(true);
			}else{
				points[i].gameObject.SetActive(false);
			}
		}
	}
	
	void MenuTouchpadDrag(Vector2 delta){
		// Horizontal drag is inverted before it is added, and each delta adds one fifth of itself.
		delta.x = -delta.x;
		rotateSpeed += delta*smoothBaseAcc;
		
		float magni =rotateSpeed.magnitude;
		// Caps the speed at 120 and keeps its direction; for example, a speed of 240 is halved.
		if(magni>baseMaxSpeed)rotateSpeed *= baseMaxSpeed/magni;
	}
	
}
