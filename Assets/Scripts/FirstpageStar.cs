/*
 * Drives one twinkling star. Reset picks a random position, scale, peak alpha and lifetime. Update
 * then fades the star up and back down along a triangle over that lifetime and deactivates it at
 * the end.
 */
using UnityEngine;

public class FirstpageStar : MonoBehaviour {
	const float minHeight = -200.0f;
	const float maxHeight = 250.0f;
	const float minScale = 1.0f;
	const float maxScale = 8.0f;
	const float minAlpha = 0.5f;
	const float maxAlpha = 1.0f;
	const float minTime = 3.0f;
	const float maxTime = 6.0f;
	public UISprite sprite;
	public Transform trans;
	
	float timer;

	float targetTime;
	float targetAlpha;
	
	public void Reset(){
		gameObject.SetActive(true);
		timer = 0;
		
		// Integer Random.Range centred on zero spans the screen width, with the right edge itself
		// excluded.
		float width = Random.Range(-Screen.width / 2, Screen.width /2);
		float height = Random.Range(minHeight, maxHeight);
		trans.localPosition = new Vector3(width, height, 0);
		float s = Random.Range(minScale, maxScale);
		trans.localScale = new Vector3(s, s, 1);
		targetAlpha = Random.Range(minAlpha, maxAlpha);
		targetTime = Random.Range(minTime, maxTime);
	}
	
	void Update(){
		timer += Time.smoothDeltaTime;
		float factor = Mathf.Clamp01(timer / targetTime);
		// Triangle curve: alpha rises from 0 to 1 as factor goes from 0 to 0.5 and falls back
		// after. For example, factor 0.25 gives 0.5, which is half of targetAlpha.
		float tempFactor = (0.5f - Mathf.Abs(0.5f - factor)) * 2.0f;
		sprite.alpha = tempFactor * targetAlpha;
		
		if(factor >= 1.0f){
			gameObject.SetActive(false);
		}
	}
}
