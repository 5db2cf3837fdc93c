/*
 * Sizes paired horizontal bars from fractional stats: each base value and each upgrade value
 * scales the width of its bar against a fixed full length.
 */
using UnityEngine;

public class MessageUpgradeBars : MonoBehaviour {
	
	const float totalLength = 200;//进度条总长度
	const float barHeight = 5;
	
	public Transform[] baseTrans;
	public Transform[] upgradeTrans;
	
	public void SetProp(float[] baseProp,float[] upgradeProp){
		for(int i=0;i<baseProp.Length;i++){
			// The width is 200 times the fraction plus 0.01, so 0.5 gives 100.01 and a value of
			// zero still leaves a non-zero scale. The loop runs over baseProp's length and indexes
			// the other three arrays with the same index.
			baseTrans[i].localScale = new Vector3(totalLength * baseProp[i]+0.01f,barHeight,1);
			upgradeTrans[i].localScale = new Vector3(totalLength * upgradeProp[i]+0.01f,barHeight,1);
		}
	}
}
