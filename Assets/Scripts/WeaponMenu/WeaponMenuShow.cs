/*
 * Shows the selected weapon model on the menu and lets the player spin it by dragging. ShowGun
 * replaces the current loader with a new one and wires its delegates so that loading,
 * instantiation and the slide-in run in that order. Menu touches are disabled from the request
 * until the model is in place. Update applies the drag speed plus a slow automatic yaw, decays the
 * speed and clamps the resulting angles.
 */
using UnityEngine;

public class WeaponMenuShow : MonoBehaviour {
	public Transform gunParentTrans;
	public UILabel descLabel;
	public UILabel nameLabel;
	

	[HideInInspector]
	public WeaponMenuLoader nowLoader;

	public GameObject[] skillObjs;
	
	public MenuCommonTouchpad touchpad;
	public MenuCommonTouchpad[] tutorialTouchpads;
	#region RotationParams
	private float horizontalMinRot = -50;
	private float horizontalMaxRot = 20;
	private float verticalMinRot = -20;
	private float verticalMaxRot = 10;
	private float sensitiveX = 2;
	private float sensitiveY = 1;
	
	// swing touchpad
	private Vector2 speed 				= Vector2.zero;		// swing speed
	private float baseMaxSpeed			= 1f;				// max swing speed
	private float smoothBaseAcc			= 0.2f;				// acclerate speed
	private float smoothResistance 		= 20f;				// smooth speed
	#endregion

	#region Awake
	void Awake(){
		touchpad.dragDelegate += OnDrag;
		for(int i=0;i<tutorialTouchpads.Length;i++){
			tutorialTouchpads[i].dragDelegate += OnDrag;
		}
	}		
	#endregion
	
	#region Show
	public void ShowGun (int gunIndex)
	{				
		// If the same gun is already shown or loading, nothing is restarted.
		if (nowLoader != null && nowLoader.gunIndex == gunIndex) {
			return;
		}

		//disable touchable
		Menu.SetTouchable (false);

		if (nowLoader != null) {
			// The old loader slides out and destroys itself. It is dropped here so Update stops
			// rotating its model.
			nowLoader.Hide ();
			nowLoader = null;
		}
		
		nowLoader = WeaponMenuLoader.GetLoader (gunIndex, gunParentTrans);
		nowLoader.loadEndDelegate += LoadEnd;
		nowLoader.instantiateEndDelegate += InstantiateEnd;
		nowLoader.Load ();

		bool isShowSkill = false;
		int showSkillIndex = 0;
		for(int i=0;i<skillObjs.Length;i++){
			skillObjs[i].SetActive(false);
		}
		// Only guns 4, 5, 6, 11, 12 and 13 show a skill object, mapped in that order to skillObjs
		// 0 to 5.
		switch(gunIndex){
		case 4:
			isShowSkill = true;
			showSkillIndex = 0;
			break;						
		case 5:
			isShowSkill = true;
			showSkillIndex = 1;
			break;
		case 6:
			isShowSkill = true;
			showSkillIndex = 2;
			break;
		case 11:
			isShowSkill = true;
			showSkillIndex = 3;
			break;			
		case 12:
			isShowSkill = true;
			showSkillIndex = 4;
			break;			
		case 13:
			isShowSkill = true;
			showSkillIndex = 5;
			break;									
		}

		if(isShowSkill){
			skillObjs[showSkillIndex].SetActive(true);
		}
		//Weapon Enter
		AudioManager.INSTANCE.Play ("slide_inner", Vector3.zero, 1f, 0.8f, false);				
	}
	#endregion

	#region Hide
	public void Hide ()
	{
		if (nowLoader != null) {
			nowLoader.Hide ();
	
			nowLoader = null;
		}

		AudioManager.INSTANCE.Play ("slide_inner", Vector3.zero, 1f, 1f, false);		
	}
	#endregion

	#region Load
	private void LoadEnd (WeaponMenuLoader loader)
	{
		loader.StartInstantiate ();
	}
	#endregion

	#region Instantaite
	private void InstantiateEnd (WeaponMenuLoader loader)
	{
		//enable touchable
		Menu.SetTouchable (true);
		loader.Show ();
	}
	#endregion

	#region HideEnd
	private void HideEnd (WeaponMenuLoader loader)
	{
		int index = loader.gunIndex;
	}
	#endregion
	
	#region Rotation
	void Update ()
	{
		if (nowLoader != null && nowLoader.weaponInstance != null) {
			
			// Each frame, speed.x turns the gun about y at twice its value and speed.y turns it
			// about x at its value, both in degrees per frame.
			Transform gunTrans = nowLoader.weaponInstance.transform;
			
			// swing
			gunTrans.localEulerAngles += new Vector3 (speed.y * sensitiveY, speed.x * sensitiveX, 0); //speed
			
			// auto rotation
			gunTrans.localEulerAngles += new Vector3 (0, -5 * Time.deltaTime, 0);
			
			// swing smooth
			float speedMag = speed.magnitude;
			if (speedMag > 0) {
				// The speed magnitude falls by 4 per second (20 × 0.2), so the maximum speed of 1
				// dies out in 0.25 s.
				float newSpeed = Mathf.Max (speedMag - smoothResistance * smoothBaseAcc * Time.deltaTime, 0f);
				speed *= newSpeed / speedMag;
			}
			
			// adjustment
			Vector3 gunEular = gunTrans.localEulerAngles;
			// Angles are wrapped into a signed range, so 350 becomes -10, and then clamped: yaw to
			// -50..20 and pitch to -20..10.
			gunEular.y = Mathf.Clamp (NGUIMath.WrapAngle (gunEular.y), horizontalMinRot, horizontalMaxRot);
			gunEular.x = Mathf.Clamp (NGUIMath.WrapAngle (gunEular.x), verticalMinRot, verticalMaxRot);
			gunTrans.localEulerAngles = gunEular;
		}
	}
	#endregion

	#region Drag
	
	private void OnDrag (Vector2 delta)
	{
		delta.x = -delta.x;
		delta *= 0.15f;
		
		// Example: a drag of (10, 0) becomes (-10, 0) × 0.15 × 0.2 = (-0.3, 0) added to speed. The
		// total is then capped at length 1.
		speed += delta * smoothBaseAcc;
		
		float baseLimit = baseMaxSpeed;
		
		float speedMag = speed.magnitude;
		if (speedMag > baseLimit) {
			speed *= baseLimit / speedMag;
		}
	}
	
	#endregion

}
