/*
 * Fills the shop's info panel for the shown tab and tile and animates one panel per tab.
 * RefreshInfo decides whether the buy button is enabled and sets the cost label with the same
 * price rules as ShopMenuController.BuyClick. ShowInfo brings in the current tab's panel.
 */
using UnityEngine;
using System;

public class ShopMenuInfo : MonoBehaviour {
	
	private static string cashInfo = "绿币：由银河联盟银行统一发行的货币，可以用于购买升级强力的武器和雇佣联盟佣兵。";
	private static string goldInfo = "金币：银河中最为稀有和珍贵的矿物之一，可以用于交易强大的火力支援装备。";
	
	public TweenUIPanel[] panelTweeners;
	public ShopMenuMedal[] medals;
	
	public UILabel medalIntro;
	
	public UILabel grenadeNum;
	public UILabel bloodboxNum;	
	
	public UILabel moneyIntro;
	
	public UISimpleButton buyButton;
	public UILabel costLabel;
	
	/// <summary>
	/// Resets the panels with a 0.3 delay but does not play them; ShowInfo clears the delay when it
	/// plays them.
	/// </summary>
	public void Show() {
		for(int i=0; i<panelTweeners.Length; i++) {
			panelTweeners[i].ResetFactor();
			panelTweeners[i].ResetStart();
			panelTweeners[i].delay = 0.3f;
		}
	}
	
	public void Hide() {
		for(int i=0; i<panelTweeners.Length; i++) {
			panelTweeners[i].Play(false);
		}
	}
		
	public void ShowInfo(int tab,int index) {
		for(int i=0; i<panelTweeners.Length; i++) {
			panelTweeners[i].delay = 0;
			panelTweeners[i].Play(false);
		}
		// panelTweeners is indexed by tab, so it needs one entry per tab.
		panelTweeners[tab].Play(true);
	}
	
	public void RefreshInfo(int tab,int index) {
		// Enabled by default, then disabled below for a locked tile or for a once-only tile (0–2)
		// that is already owned.
		buyButton.SetEnabled(true);
		switch(tab) {
		case 0:
			for(int i=0; i<medals.Length; i++) {
				medals[i].Refresh();
			}
			
			if(Constants.SHOP_ITEM_CHECKED_INDEX < 8) {
				if(Profile.additional_locked[Constants.SHOP_ITEM_CHECKED_INDEX]) {
					buyButton.SetEnabled(false);
					medalIntro.text = "Unlock At LV."+Constants.ADDTION_UNLOCK_LEVEL[Constants.SHOP_ITEM_CHECKED_INDEX];
				}else {
					medalIntro.text = Constants.ADDITION_NAME[Constants.SHOP_ITEM_CHECKED_INDEX]+": "+Constants.ADDITION_INTRO[Constants.SHOP_ITEM_CHECKED_INDEX];					
					if(Constants.SHOP_ITEM_CHECKED_INDEX <= 2) {
						if(Profile.additional_count[Constants.SHOP_ITEM_CHECKED_INDEX] > 0) {
							buyButton.SetEnabled(false);
						}						
					}
				}
			}else {
				medalIntro.text = String.Empty;
			}
			break;
		case 1:
			grenadeNum.text = Profile.grenadeNum+String.Empty;
			bloodboxNum.text = Profile.bloodboxNum+String.Empty;
			break;
		case 2:
			// Page 0 shows the cash text and any later page the gold text.
			if(index <= 0) {
				moneyIntro.text = cashInfo;
			}else {
				moneyIntro.text = goldInfo;
			}
			break;
		}
		
		int itemType = Constants.SHOP_ITEM_CHECKED_INDEX;
		
		// Tiles 14 and up get an empty cost label.
		if(itemType < 3) {
			costLabel.text = Constants.ADDITION_COST[itemType]+" G";
		}else if(itemType < 8) {
			costLabel.text = Constants.ADDITION_COST[itemType]*2+" G";
		}else if(itemType < 14) {
			itemType -= 8;
			costLabel.text = Constants.SHOP_ITEM_COST[itemType]+" G";
		}else {
			costLabel.text = String.Empty;
		}
	}
	
	public void UpdateGrenade() {
		// The label's new value is set through the effect's event rather than right away.
		ZoomInOutEffect effect = ZoomInOutEffect.Play(grenadeNum.gameObject,1.5f);
		effect.SetEvent(SetGrenade);
	}
	
	private void SetGrenade() {
		grenadeNum.text = Profile.grenadeNum+String.Empty;
	}
	
	public void UpdateBloodBox() {
		ZoomInOutEffect effect = ZoomInOutEffect.Play(bloodboxNum.gameObject,1.5f);
		effect.SetEvent(SetBloodBox);
	}
	
	private void SetBloodBox() {
		bloodboxNum.text = Profile.bloodboxNum+String.Empty;
	}
}
