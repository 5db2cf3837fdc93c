/*
 * Stores a texture and region and scales the transform to the region's size, so a 512x256 region
 * gives scale (512, 256, 1).
 */
using UnityEngine;

public class Sprite : MonoBehaviour {

	public Texture2D texture;
	public Rect region;

	public void SetImageRegion(Rect region) {
		this.region = region;
		transform.localScale = new Vector3(region.xMax - region.xMin, region.yMax - region.yMin, 1f);
	}
}
