/*
 * Shows a count badge that hides itself for zero or negative numbers and otherwise shows the
 * number with a looping pulse between 0.95 and 1.1 scale.
 */
using UnityEngine;

public class FirstpageNumTip : MonoBehaviour {
	public UILabel label;
	TweenScale scaleTweener;
	
	void CheckTweener(){
		// The TweenScale is created on the first positive SetNum and reused afterwards.
		if(scaleTweener == null){
			scaleTweener = gameObject.AddComponent<TweenScale>();
			scaleTweener.to = new Vector3(1.1f, 1.1f, 1.1f);
			scaleTweener.from = new Vector3(0.95f, 0.95f, 0.95f);
			scaleTweener.method = UITweener.Method.Linear;
			scaleTweener.style = UITweener.Style.PingPong;
			scaleTweener.duration = 0.7f;
		}
	}
	
	
	public void SetNum(int num){
		if(num <= 0){
			gameObject.SetActive(false);
			return;
		}
		else{
			gameObject.SetActive(true);
		}
				
		label.transform.localPosition = new Vector3(0, -7, 0);
		label.transform.localScale = new Vector3(30, 30, 1);
		label.text = num + "";
		CheckTweener();
		// Resetting before Play restarts the pulse each time a new number is set.
		scaleTweener.ResetFactor();
		scaleTweener.Play(true);
	}
	
	
}
