/*
 * Fills a foreground sprite over a background bar by scaling its x to a clamped fraction.
 */
using UnityEngine;

public class CProgress : MonoBehaviour {

	public UISprite spritebg;
	public UISprite spritefg;
	private float scale;
	public float rightBorder;

	private void Awake()
	{
		scale=spritebg.transform.localScale.x;
	}
	public float percent;

	public void SetProgress(float p)
	{
		if (p <= 0)
			p = 0;
		else if (p > 1)
			p = 1;
		percent = p;
		if (p == 0)
		{
			spritefg.gameObject.SetActive(false);
		}
		else
		{
			spritefg.gameObject.SetActive(true);
			Vector3 bgScale = spritebg.transform.localScale;
			Vector3 fgScale = spritefg.transform.localScale;
			// The width leaves 3 units of the background uncovered; for example, a bg x scale of
			// 203 and p = 0.5 give 100.
			fgScale.x = p * (bgScale.x - 3);
			spritefg.transform.localScale = fgScale;
		}
	}

}
