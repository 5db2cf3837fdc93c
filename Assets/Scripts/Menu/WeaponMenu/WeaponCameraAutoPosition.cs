/*
 * Keeps this camera's framing steady across aspect ratios by scaling its starting local x and z by
 * 16:9 divided by the screen ratio; at 4:3 both grow by about 1.33.
 */
using UnityEngine;

public class WeaponCameraAutoPosition : MonoBehaviour {
	
	public const float fixedRatio = 1.7777778f;
	
	private Vector3 originPos;
	
	// Use this for initialization
	void Awake () {
		originPos = transform.localPosition;
		Refresh();
	}
	
	void Refresh()
	{
		float tempRatio = fixedRatio / ((float)Screen.width / (float)Screen.height);
		
		transform.localPosition = new Vector3(originPos.x * tempRatio, originPos.y, originPos.z * tempRatio);
	}

	void Update()
	{
		Refresh();
	}
}
