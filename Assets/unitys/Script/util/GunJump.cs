/*
 * Holds a minimum and a maximum angle and has no methods.
 */
using UnityEngine;

public class GunJump : MonoBehaviour {
	public float minAngle;
	public float maxAngle;
}
