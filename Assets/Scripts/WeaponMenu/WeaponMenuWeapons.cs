/*
 * Shows and hides a panel by playing its tween forward or backward. FadeEnd deactivates the panel
 * only when the tween factor is below 0.5, as it is after playing backward.
 */
using UnityEngine;

public class WeaponMenuWeapons : MonoBehaviour {
	public TweenUIPanel panelTweener;
	
	public void ResetFactor ()
	{	
		panelTweener.ResetFactor ();
	}

	public void Show()
	{		
		panelTweener.gameObject.SetActive(true);
		panelTweener.ResetFactor ();
		panelTweener.Play (true);
	}

	public void Hide(){
		panelTweener.Play (false);
	}	

	public void FadeEnd(){
		float factor = panelTweener.tweenFactor;
		if(factor > 0.5f){			
		}else if(factor < 0.5f){		
			panelTweener.gameObject.SetActive(false);
		}
	}
	public void FadeEnd2(){
	}
	
}
