/*
 * Moves the object along the world forward axis at speed units per second.
 */
using UnityEngine;

public class CCamera : MonoBehaviour {
		
		public float speed;
		void Start () {
		
		}
		
		void Update () {
				this.transform.position += speed*Vector3.forward*Time.deltaTime;
		}
}
