/*
 * Scrolls a draggable panel of weapon slots and shows or hides the arrow buttons for the current
 * selection. TweenTo moves the panel position and its clip range together by the same offset, so
 * they stay in step. The arrows call the weapon menu's ShowPrevious or ShowNext, at most once per
 * real-time second.
 */
using UnityEngine;

public class WeaponMenuScroller : MonoBehaviour {
	public ShopMenuArrow leftArrow;
	public ShopMenuArrow rightArrow;
	public UIPanel panel;
	private const float timeDuration = 0.5f;
	private TweenDraggablePanel tweener;
	private Vector3 startPos = new Vector3 (0, -225, 0);
	private Vector4 startRange = new Vector4 (450, 56, 570, 0);
	private float interval = 190;
	private float lastChange;

	void Awake(){
		leftArrow.clickDelegate += LeftClick;
		rightArrow.clickDelegate += RightClick;	
	}			

	#region Tween
	private void CheckTweener ()
	{
		if (tweener == null) {
			tweener = this.gameObject.AddComponent<TweenDraggablePanel> ();
			tweener.enabled = false;
		}
	}

	public void TweenTo (int index)
	{
		CheckTweener ();
		int newIndex = index;
		// The index is clamped to 1–12 before scrolling. Example: index 3 gives position (-380,
		// -225, 0) and clip range x = 830, with each slot 190 units apart.
		if (index == 0) {
			newIndex = 1;
		} else if (index >= 13) {
			newIndex = 12;
		}
	
		Vector3 newPos = startPos + (newIndex - 1) * new Vector3 (-interval, 0, 0);
		Vector4 newRange = startRange + (newIndex - 1) * new Vector4 (interval, 0, 0, 0);
	
		tweener.fromPos = this.transform.localPosition;
		tweener.fromRange = panel.clipRange;
		tweener.toPos = newPos;
		tweener.toRange = newRange;
		tweener.ResetFactor ();
		tweener.ResetStart ();
		tweener.duration = timeDuration;
		tweener.method = UITweener.Method.EaseInOut;
		tweener.style = UITweener.Style.Once;
		tweener.Play (true);
	}
	#endregion
	
	#region Update
	void Update ()
	{
		// The left arrow is hidden at index 0 or below, and the right arrow at 13 or above.
		int nowIndex = Constants.WEAPONMENU_SELECTED [0];
		if (nowIndex <= 0) {
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (true);
		} else if (nowIndex >= 13) {
			leftArrow.gameObject.SetActive (true);
			rightArrow.gameObject.SetActive (false);
		} else {
			leftArrow.gameObject.SetActive (true);
			rightArrow.gameObject.SetActive (true);
		}
	}
	#endregion
	
	#region click
	
	private void LeftClick ()
	{
		// realtimeSinceStartup ignores timeScale, so the one-second limit holds even when game
		// time is paused.
		if(Time.realtimeSinceStartup-lastChange>=1.0f){		
			lastChange = Time.realtimeSinceStartup;
			Menu.INSTANCE.weaponMenu.ShowPrevious ();
		}
	}
	private void RightClick ()
	{
		if(Time.realtimeSinceStartup-lastChange>=1.0f){
			lastChange = Time.realtimeSinceStartup;
			Menu.INSTANCE.weaponMenu.ShowNext ();
		}
	}
	#endregion
}
