/*
 * Plays clipName through AudioManager when this object receives an OnClick message.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
		public string clipName = string.Empty;
	
		void OnClick ()
		{
				AudioManager.INSTANCE.Play (clipName);
		}
	
}
