/*
 * Coordinates the mission screen by chaining the animation-end callbacks of its corners, info card
 * and point controller. A finished point check opens the mission: the corners zoom out, and when
 * they finish the info card zooms out. Closing runs in reverse: the info card zooms in, then the
 * corners zoom in, then the points return unless a full hide was requested.
 */
using UnityEngine;

public class MissionMenu : MonoBehaviour {
	
	public MissionMenuCorners corners;
	public MissionMenuInfo info;
	public MissionMenuPointController points;
	
	/// <summary>
	/// Show clears this and Hide sets it. CornerHide reads it to decide whether to bring the points
	/// back.
	/// </summary>
	bool isToHide;
	
	// Use this for initialization
	void Awake () {
		// The callbacks are wired in Awake, so they are in place before any Show, Hide or click.
		corners.showEndDelegate += CornerShow;
		corners.hideEndDelegate += CornerHide;
		info.showEndDelegate += InfoShow;
		info.hideEndDelegate += InfoHide;
		points.checkEndDelegate += PointCheckEnd;
	}
	
	public void ShowMission(){
		gameObject.SetActive(true);
		
		corners.ZoomOut();
		
		info.Refresh();
		
		Menu.INSTANCE.firstpageMenu.ShowAccept();

		AudioManager.INSTANCE.Play("mission");
	}
	
	public void HideMission(){
		info.ZoomIn();
		
		Menu.INSTANCE.firstpageMenu.HideAccept();

		AudioManager.INSTANCE.Play("mission");
	}
	
	public void Show(){
		gameObject.SetActive(true);
		isToHide = false;
		points.Show();
		info.ResetFactor();
		corners.ResetFactor();
	}
	
	public void Hide(){
		isToHide = true;
		points.Hide();
		corners.Hide();
		info.Hide();
		
		Menu.INSTANCE.firstpageMenu.HideAccept();
	}
	
	void CornerShow(){
		info.ZoomOut();
	}
	void CornerHide(){
		// After a single mission closes, the point view returns. It does not return when the whole
		// menu is being hidden.
		if(!isToHide)points.Show();
	}
	void InfoShow(){
		
	}
	void InfoHide(){
		corners.ZoomIn();
	}
	
	void PointCheckEnd(){
		ShowMission();
	}
	
}
