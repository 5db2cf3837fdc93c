/*
 * Gives its object a fixed name, then calls the method named by each received string on that same
 * object.
 */
using UnityEngine;

[AddComponentMenu("BannerAd/AndroidMessageReceiver")]
[ExecuteInEditMode]
public class AndroidMessageReceiver : MonoBehaviour
{
	void Awake(){
			gameObject.name = "AndroidMessageReceiver";
	}

	void AndroidMsgReceiver(string msg)
	{
		SendMessage(msg);
	}
}
