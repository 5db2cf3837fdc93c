/*
 * Base contract for menus: Show, Hide, and end callbacks.
 */
using UnityEngine;

public abstract class AbsMenu : MonoBehaviour {
	public System.Action showEndDelegate;
	public System.Action hideEndDelegate;
		
	public abstract void Show();
	
	public abstract void Hide();
}
