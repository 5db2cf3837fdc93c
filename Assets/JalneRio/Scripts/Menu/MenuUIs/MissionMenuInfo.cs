/*
 * Fills in and animates the mission details card for the stage in StageDataManager.selectData.
 * Refresh writes the title, difficulty grade, intro text and rewards. ZoomOut and ZoomIn play the
 * scale and panel tweens, and FadeEnd reports the end through showEndDelegate or hideEndDelegate,
 * deactivating the card after a hide. While the card is active, Update polls the selected stage
 * every frame: the update callback writes the time text, and the finish callback rebuilds the map
 * points and closes the card.
 */
using UnityEngine;

public class MissionMenuInfo : MonoBehaviour {
	
	public UILabel titleLabel;
	public UILabel titleDiffLabel;
	public UILabel rewardLabel;
	public UILabel introLabel;
	public UILabel timeLabel;
	
	private UIPanel panel;
	private TweenScale scaleTweener;
	private TweenUIPanel panelTweener;
	
	public System.Action hideEndDelegate;
	public System.Action showEndDelegate;
	
	/// <summary>
	/// Intro texts for survival stages. Refresh picks one per stage from a hash of the stage
	/// description.
	/// </summary>
	public static string[] surviveDes = {
		"抵抗基地正在遭受猛烈的攻击，小队必须在它被赛特摧毁之前赶去营救。",
		"小队的补给严重匮乏，而且几个队员也身受重伤，他们必须要抵挡住即将到来的一波赛特，坚持到援助的到来。",
		"小队在去获取弹药和补给的道路上，突然遭遇赛特的伏击，他们必须为生存而战。",
		"一个突击任务出现状况，小队必须守住前线部队的侧翼以保护主力的安全撤离。"
	};
	
	public static string[] killDes = {
		"小队赶去增援一个当地的抵抗部队，但是他们的必经之路却被赛特的巡逻部队盘踞。",
		"一个赛特基地不断骚扰着当地的抵抗力量，小队被请求协助清除这个赛特基地。",
		"小队急需医药补给以帮助当地的抵抗部队，他们必须进入一个被赛特占据的制药厂并且迅速取回药物。",
		"小队发现一个生产赛特军队的兵工厂，在它成为隐患之前必须不计一切代价彻底毁掉它。"
	};
	
	public static string[] bossDes = {
		"小队的目标是找到揭示赛特军团弱点的重要数据，必须赶在赛特的援军到达之前完成任务。",
		"小队发现附近的废墟里有一个特别的神秘装置，不幸的是，这个装置正在被强大的赛特军队保护着，他们必须努力得到它。",
		"一大波赛特军队正在冲击一个重要的基地，小队必须坚守住这个抵抗基地，否则整个星球抵抗赛特的阵线将会溃败。",
	};
	
	// Use this for initialization
	void Awake () {
		panel = GetComponent<UIPanel>();
		scaleTweener = GetComponent<TweenScale>();
		panelTweener = GetComponent<TweenUIPanel>();
		ResetFactor();
	}
	
	void Start(){
		// The card starts inactive once Awake has cached its components; ZoomOut activates it
		// again.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Passes the selected stage two callbacks: one closes the card and one writes time text.
		// This runs for every stage mode, even though the timer label is only shown for bonus
		// stages.
		StageDataManager.selectData.Check(FinishAction,UpdateAction);
	}
	
	void FinishAction(){
		// The points are rebuilt first, so the finished stage's point updates before the card
		// closes.
		Menu.INSTANCE.missionMenu.points.SetPointDisplay();
		Hide();
	}
	
	void UpdateAction(string updateString){
		timeLabel.text = updateString;
	}
	
	public void ZoomOut(){
		// The tweener is null before Awake, so this return keeps an early call from throwing.
		if(scaleTweener == null)return;
		gameObject.SetActive(true);
		scaleTweener.Play(true);
		panelTweener.Play(true);

	}
	
	public void ZoomIn(){
		if(scaleTweener == null)return;
		scaleTweener.Play(false);
		panelTweener.Play(false);
	}
	
	public void Hide(){
		ZoomIn();
	}
	
	public void ResetFactor(){
		scaleTweener.ResetFactor();
		panelTweener.ResetFactor();
	}
	
	public void Refresh(){
		StageData data = StageDataManager.selectData;
		GameWordItem wordItem = data.wordItem;
		timeLabel.gameObject.SetActive(false);
		// The title and grade depend on the stage line first and then on the mode. Bonus stages
		// always get SSS and a visible timer. Main and branch boss stages get SSS and their other
		// modes SS. Random stages are one grade lower. Any mode not listed keeps the previous
		// label text.
		switch(data.levelAglusType){
		case LevelAglusType.LEVEL_BONUS_LINE:
			titleLabel.text = "奖励任务";
			titleDiffLabel.text = "SSS";
			timeLabel.gameObject.SetActive(true);
			break;
		case LevelAglusType.LEVEL_MAIN_LINE:
		case LevelAglusType.LEVEL_BRANCH_LINE:
			switch(data.mode){
			case LevelMode.LEVEL_BOSS:
			case LevelMode.LEVEL_CALL_BOSS:
				titleLabel.text = "[ff4444]BOSS任务";
				titleDiffLabel.text = "SSS";
				break;
			case LevelMode.LEVEL_RESCUE:
				titleLabel.text = "杀敌任务";
				titleDiffLabel.text = "SS";
				break;
			case LevelMode.LEVEL_SURVIVE:
				titleLabel.text = "生存任务";
				titleDiffLabel.text = "SS";
				break;
			}
			break;
		case LevelAglusType.LEVEL_RANDOM_LINE:
			switch(data.mode){
			case LevelMode.LEVEL_BOSS:
			case LevelMode.LEVEL_CALL_BOSS:
				titleLabel.text = "[ff4444]BOSS任务";
				titleDiffLabel.text = "SS";
				break;
			case LevelMode.LEVEL_RESCUE:
				titleLabel.text = "杀敌任务";
				titleDiffLabel.text = "S";
				break;
			case LevelMode.LEVEL_SURVIVE:
				titleLabel.text = "生存任务";
				titleDiffLabel.text = "S";
				break;
			}
			break;
		}
		switch(data.mode){
		case LevelMode.LEVEL_BOSS:
		case LevelMode.LEVEL_CALL_BOSS:
			// The same description always maps to the same text. For example, a hash of -7 gives
			// abs 7, and 7 % 3 = 1 selects the second boss text.
			introLabel.text = bossDes[Mathf.Abs(wordItem.description.GetHashCode())%bossDes.Length];
			break;
		case LevelMode.LEVEL_RESCUE:
			introLabel.text = killDes[Mathf.Abs(wordItem.description.GetHashCode())%killDes.Length];
			break;
		case LevelMode.LEVEL_SURVIVE:
			introLabel.text = surviveDes[Mathf.Abs(wordItem.description.GetHashCode())%surviveDes.Length];
			break;
		}
		
		
		// For example, 500 gold and 20 cash display as "500G    20C".
		rewardLabel.text = data.goldReward+"G    "+data.cashReward+"C";
		
		// Resets lastTime and then runs Update once, so the timer label is filled straight away
		// instead of on the next frame.
		StageDataManager.selectData.lastTime = 0;
		
		Update();
	}
	
	public void FadeEnd(){
		// Alpha above 0.5 means a show has finished. Alpha below 0.5 means a hide has finished,
		// and the card is also deactivated so Update stops polling. Exactly 0.5 does nothing.
		if(panel.alpha > 0.5f && showEndDelegate != null){
			showEndDelegate();
		}else if(panel.alpha < 0.5f && hideEndDelegate != null){
			hideEndDelegate();
			gameObject.SetActive(false);
		}
	}
}
