/*
 * Rotates its object -360 degrees around Z every second. Show activates the object and resets the
 * rotation to zero.
 */
using UnityEngine;

public class IconControlers : MonoBehaviour {

	const float degreesPerSecond = 360f;

	public void Show() {
		gameObject.SetActive(true);
		transform.localRotation = Quaternion.identity;
	}

	void Update() {
		transform.Rotate(new Vector3(0f, 0f, -degreesPerSecond * Time.deltaTime));
	}
}
