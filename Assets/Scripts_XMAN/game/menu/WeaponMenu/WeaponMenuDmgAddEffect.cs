/*
 * Shows a damage bonus label such as "+15%" for a given percent.
 */
using UnityEngine;

public class WeaponMenuDmgAddEffect : MonoBehaviour
{
	public UILabel label;
	
	public void Show(int percent)
	{
		gameObject.SetActive(true);
		label.text = "+" + percent + "%";
	}
}
