/*
 * A check box where clicking an unchecked box checks it and fires checkDelegate, and clicking a
 * checked box does nothing. SetChecked changes the state without firing the delegate.
 */
using UnityEngine;

public class UISimpleCheckBox : MonoBehaviour {
	public System.Action checkDelegate;
	public GameObject checkedObj;
	
	private bool isChecked;
	
	void OnClick() {
		if(isChecked) return;
		SetChecked(true);
		if(checkDelegate != null) {
			checkDelegate();
		}
	}
	
	public void SetChecked(bool isChecked) {
		this.isChecked = isChecked;
		checkedObj.SetActive(isChecked);
	}
}
