/*
 * Switches between two button groups, main and info, by playing one group's tweeners forward and
 * the other's backward. Hide plays both groups backward.
 */
using UnityEngine;

public class WeaponMenuButtons : MonoBehaviour
{
	public GameObject mainObj;
	public GameObject infoObj;
	
	public UITweener[] mainBtnTweeners;
	public UITweener[] infoBtnTweeners;
	
	public void ResetFactor()
	{
		// Every tweener in both groups gets ResetStart and then ResetFactor, so a later Play
		// starts from the beginning.
		for (int i = 0; i < mainBtnTweeners.Length; i++)
		{
			mainBtnTweeners[i].ResetStart();
			mainBtnTweeners[i].ResetFactor();
		}
		
		for (int i = 0; i < infoBtnTweeners.Length; i++)
		{
			infoBtnTweeners[i].ResetStart();
			infoBtnTweeners[i].ResetFactor();
		}
	}

	public void ShowMainButtons()
	{
		// Only mainObj is activated here. infoObj keeps its active state while its tweeners play
		// back.
		mainObj.SetActive(true);
		
		for (int i = 0; i < mainBtnTweeners.Length; i++)
		{
			mainBtnTweeners[i].ResetStart();
			mainBtnTweeners[i].Play(true);
		}

		for (int i = 0; i < infoBtnTweeners.Length; i++)
		{
			infoBtnTweeners[i].Play(false);
		}
	}

	public void ShowInfoButtons()
	{
		// This mirrors ShowMainButtons: the info group is restarted and played forward, and the
		// main group plays backward.
		infoObj.SetActive(true);
		
		for (int i = 0; i < mainBtnTweeners.Length; i++)
		{
			mainBtnTweeners[i].Play(false);
		}

		for (int i = 0; i < infoBtnTweeners.Length; i++)
		{
			infoBtnTweeners[i].ResetStart();
			infoBtnTweeners[i].Play(true);
		}
	}
	
	public void Hide()
	{
		for (int i = 0; i < mainBtnTweeners.Length; i++)
		{
			mainBtnTweeners[i].Play(false);
		}

		for (int i = 0; i < infoBtnTweeners.Length; i++)
		{
			infoBtnTweeners[i].Play(false);
		}
	}
}
