/*
 * Cycles through a pool of stars, resetting the next one every 0.12 to 0.17 seconds and wrapping
 * back to the first after the last.
 */
using UnityEngine;

public class FirstpageStars : MonoBehaviour {
	const float interval = 0.12f;
	const float offset = 0.05f;

	public FirstpageStar[] stars;
	int nowIndex = 0;
	int total;
	
	float timer = 0;
	
	float time = interval;

	// Use this for initialization
	void Awake () {
		total = stars.Length;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer >= time){
			ShowStar();
		}
	}
	
	void ShowStar(){
		stars[nowIndex].Reset();
		timer = 0;
		time = interval + Random.Range(0, offset);
		// The wrap reuses stars, so a star still fading gets restarted.
		nowIndex = (nowIndex + 1) % total;
	}
}
