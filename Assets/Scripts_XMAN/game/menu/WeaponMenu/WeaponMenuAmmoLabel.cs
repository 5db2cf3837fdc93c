/*
 * Shows a floating text by restarting its position and color tweens. AnimEnd, run when the tween
 * ends, hides the label after a forward run.
 */
using UnityEngine;

public class WeaponMenuAmmoLabel : MonoBehaviour
{
	public TweenPosition posTweener;
	public TweenColor colorTweener;
	public UILabel label;
	
	public void Show(string text)
	{
		gameObject.SetActive(true);
		label.text = text;
		posTweener.ResetFactor();
		colorTweener.ResetFactor();
		posTweener.Play(true);
		colorTweener.Play(true);
	}
	
	public void AnimEnd()
	{
		float factor = posTweener.tweenFactor;
		
		if (factor > 0.5f)
		{
			
			gameObject.SetActive(false);
		}
		else if (factor < 0.5f)
		{
			
		}
	}
}
