/*
 * Draws a mission marker whose three rings pulse their alpha between 0.2 and 1 independently of
 * each other. SetStageData picks the colour set, icon, caption sprite and difficulty grade from
 * the stage's line and mode. A click raises pointClickDelegate, which the point controller
 * handles, and sets the selected stage. Each frame the marker polls its stage, writing time text
 * to the label and rebuilding all points when the stage finishes.
 */
using UnityEngine;

public class MissionMenuPointNew : MonoBehaviour {
	
	const float growSpeed = 0.8f;
	
	public int index;
	public UISprite[] circles;
	public UISprite icon;
	public UISprite text;
	public UILabel diff;
	public UILabel label;
	public UISprite light;
	
	float[] circleAlphas;
	int[] dir;
	
	StageData stageData;
	
	public MissionMenuPointDelegate pointClickDelegate;
	
	void Awake () {
		// The three rings start at different values, so they pulse out of step; the third starts
		// at 0.8.
		circleAlphas = new float[]{0.4f,0.6f,growSpeed};
		dir = new int[]{1,1,1};
		label.text = string.Empty;
		text.depth = 15;
	}
	
	void Update () {
		//update all value
		for(int i=0;i<circleAlphas.Length;i++){
			// Alpha moves 0.8 per second and bounces at 1 and at 0.2, so one swing from 0.2 to 1
			// and back takes two seconds.
			circleAlphas[i]+=Time.deltaTime*growSpeed*dir[i];
			if(circleAlphas[i]>=1){
				circleAlphas[i]=1;
				dir[i] = -1;
			}else if(circleAlphas[i]<=0.2f){
				circleAlphas[i]=0.2f;
				dir[i] = 1;
			}
			circles[i].alpha = circleAlphas[i];
		}
		
		if(stageData != null)stageData.Check(FinishedAction,UpdateAction);
	}
	
	void FinishedAction(){
		Menu.INSTANCE.missionMenu.points.SetPointDisplay();
	}
	
	void UpdateAction(string time){
		label.text = time;
	}
	
	public void SetStageData (StageData data){
		stageData = data;
		
		bool isBoss = stageData.mode == LevelMode.LEVEL_BOSS || stageData.mode == LevelMode.LEVEL_CALL_BOSS;
		bool isRandom = stageData.levelAglusType == LevelAglusType.LEVEL_RANDOM_LINE;
		bool isBonus = stageData.levelAglusType == LevelAglusType.LEVEL_BONUS_LINE;

		// Bonus takes priority over random and boss, and random over boss; for example, a
		// random-line boss stage gets green rings. On random or normal lines, a mode other than
		// rescue or survive keeps the icon and caption from the previous stage.
		if(isBonus){
			circles[0].spriteName = "c_blue_b";
			circles[1].spriteName = "c_blue_m";
			circles[2].spriteName = "c_blue_s";
			icon.spriteName = "icon_bonus_blue";
			text.spriteName = "text_bonus_blue";
			light.spriteName = "light_blue";
		}else if(isRandom){
			circles[0].spriteName = "c_green_b";
			circles[1].spriteName = "c_green_m";
			circles[2].spriteName = "c_green_s";
			light.spriteName = "light_green";
			switch(stageData.mode){
			case LevelMode.LEVEL_RESCUE:
				icon.spriteName = "icon_kill_green";
				text.spriteName = "text_kill_green";
				break;
			case LevelMode.LEVEL_SURVIVE:
				icon.spriteName = "icon_survive_green";
				text.spriteName = "text_survive_green";
				break;
			}
		}else if(isBoss){
			circles[0].spriteName = "c_red_b";
			circles[1].spriteName = "c_red_m";
			circles[2].spriteName = "c_red_s";
			icon.spriteName = "icon_boss";
			text.spriteName = "text_boss";
			light.spriteName = "light_red";
		}else{
			circles[0].spriteName = "c_blue_b";
			circles[1].spriteName = "c_blue_m";
			circles[2].spriteName = "c_blue_s";
			light.spriteName = "light_blue";
			switch(stageData.mode){
			case LevelMode.LEVEL_RESCUE:
				icon.spriteName = "icon_kill_blue";
				text.spriteName = "text_kill_blue";
				break;
			case LevelMode.LEVEL_SURVIVE:
				icon.spriteName = "icon_survive_blue";
				text.spriteName = "text_survive_blue";
				break;
			}
		}
		text.MakePixelPerfect();
		        
        // The grade label is placed 2 units to the right of the caption's width, which is read
        // from the localScale that MakePixelPerfect has just set.
        diff.transform.localPosition = new Vector3(text.transform.localScale.x+2, -5f, 0);
        
		switch(stageData.levelAglusType){
		case LevelAglusType.LEVEL_MAIN_LINE:
			diff.text = "SS";
			break;
		case LevelAglusType.LEVEL_BRANCH_LINE:
			diff.text = "SS";
			break;
		case LevelAglusType.LEVEL_BONUS_LINE:
			diff.text = "SSS";
			break;
		case LevelAglusType.LEVEL_RANDOM_LINE:
			diff.text = "S";
			break;
		}
		
		// Boss stages always show SSS, whatever grade their line gives.
		if(isBoss)diff.text = "SSS";
		
		// Sets lastTime to -2 and checks at once, so the label gets its time text immediately.
		if(stageData != null)stageData.lastTime=-2;
		if(stageData != null)stageData.Check(FinishedAction,UpdateAction);
	}
	
	public void MissionClick(){
		AudioManager.INSTANCE.Play("choose_mission");

		// The delegate fires before selectData changes.
		if(pointClickDelegate!=null)pointClickDelegate(this);
		StageDataManager.selectData = stageData;
		
		HelpController.Hide(HelpType.FPRANDOM);
		if(!Profile.helpShown[(int)HelpType.FPMissionAccept]){
			HelpController.Show(HelpType.FPMissionAccept);
		}
	}
	
	public delegate void MissionMenuPointDelegate(MissionMenuPointNew point);
}
