/*
 * Shows each text on the next label of a pool, wrapping back to the first label.
 */
using UnityEngine;

public class WeaponMenuAmmoEffect : MonoBehaviour
{
	public WeaponMenuAmmoLabel[] ammoLabels;
	
	private int index;
	
	public void Show(string text)
	{
		ammoLabels[index].Show(text);
		index = (index + 1) % ammoLabels.Length;
	}
}
