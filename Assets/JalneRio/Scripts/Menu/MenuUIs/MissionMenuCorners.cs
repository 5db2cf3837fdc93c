/*
 * Drives the frame corners of the mission view with one panel tween and a position tween for each
 * child. Playing them forward opens the view and playing them backward closes it. When a tween
 * ends, FadeEnd checks how far the first child sits from the centre and raises the hide or show
 * callback.
 */
using UnityEngine;

public class MissionMenuCorners : MonoBehaviour {
	
	private TweenUIPanel panelTweener;
	private TweenPosition[] posTweeners;
	
	public System.Action hideEndDelegate;
	public System.Action showEndDelegate;
	
	// Use this for initialization
	void Awake () {
		panelTweener = GetComponent<TweenUIPanel>();
		// The search also includes a TweenPosition on this object itself, not only on its
		// children.
		posTweeners = GetComponentsInChildren<TweenPosition>();
		ResetFactor();
	}
	
	public void ZoomOut(){
		panelTweener.Play(true);
		for(int i=0;i<posTweeners.Length;i++){
			posTweeners[i].Play(true);
		}
	}
	
	public void ZoomIn(){
		panelTweener.Play(false);
		for(int i=0;i<posTweeners.Length;i++){
			posTweeners[i].Play(false);
		}
	}
	
	public void Show(){
		// Guards against calls that arrive before Awake has cached the tweener.
		if(panelTweener == null)return;
		panelTweener.Play(true);
	}
	public void Hide(){
		if(panelTweener == null)return;
		panelTweener.Play(false);
		for(int i=0;i<posTweeners.Length;i++){
			posTweeners[i].Play(false);
		}
	}
	
	public void ResetFactor(){
		panelTweener.ResetFactor();
		for(int i=0;i<posTweeners.Length;i++){
			posTweeners[i].ResetFactor();
		}
	}
	
	public void FadeEnd(){
		// An offset under 50 counts as closed and an offset over 50 as open; exactly 50 raises
		// neither callback. This line needs at least one position tween.
		float currentOffset = Mathf.Abs(posTweeners[0].transform.localPosition.x);
		
		if(currentOffset < 50 && hideEndDelegate != null){
			hideEndDelegate();
		}else if(currentOffset > 50 && showEndDelegate != null){
			showEndDelegate();
		}
	}
}
