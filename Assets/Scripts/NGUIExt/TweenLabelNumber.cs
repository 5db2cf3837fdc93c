/*
 * Counts a UILabel's text from one integer to another as the tween runs.
 */
using UnityEngine;

public class TweenLabelNumber : UITweener {
	public int from;
	public int to;
	
	protected override void OnUpdate(float factor, bool isFinished) {
		// The value is computed in double and rounded, so going from 0 to 10 at factor 0.46 gives
		// 4.6, shown as 5.
		int number = (int)System.Math.Round(from + (to - from) * (double)factor);
		GetComponent<UILabel>().text = number.ToString();
	}
}
