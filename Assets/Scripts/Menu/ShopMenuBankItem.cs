/*
 * Bank tile for buying cash or gold. A click selects it and starts a CPaymentUtil payment with the
 * CPAYIndex that matches its type; PaySuccessEnd, registered as the payment callback, credits the
 * amount. Refresh shows a bonus overlay when CutOffUtil.state is 1 or 2, and hides the fourth
 * tiers unless CPaymentUtil.isPayBig is set.
 */
using UnityEngine;

public class ShopMenuBankItem : ShopMenuItemAbs {
	public UISprite iconMoney;
	public UISprite iconItem;	
	
	public UILabel labelGold;
	public UILabel labelMoney;
	
	public GameObject corners;
	
	public UISprite cutoffBg;
	public UILabel cutoffGold;
	public UISprite cutoffMoreBg;
	public UILabel cutoffMoreLabel;
	
	private bool isChecked = false;
	
	/// <summary>
	/// Positions 0–3 hold the cash grants and 4–7 the gold grants, with the same amounts and order
	/// that PaySuccessEnd credits.
	/// </summary>
	static int[] moneyGet = {50000,150000,350000,600000,100,300,700,1200};
	
	public void OnClick() {
		// SetCheck runs first, so the shop's click handlers fire before the payment starts.
		SetCheck();
		Debug.Log("AAAA");
		AudioManager.INSTANCE.Play("select");
		// Types not listed in the switch keep Cash1.
		CPAYIndex id = CPAYIndex.Cash1;
		switch(type) {
		case ShopItemType.GOLD1:	
			id = CPAYIndex.Gold1;
			break;
		case ShopItemType.GOLD2:	
			id = CPAYIndex.Gold2;
			break;	
		case ShopItemType.GOLD3:	
			id = CPAYIndex.Gold3;
			break;
		case ShopItemType.GOLD4:	
			id = CPAYIndex.Gold4;
			break;
		case ShopItemType.CASH1:	
			id = CPAYIndex.Cash1;
			break;	
		case ShopItemType.CASH2:	
			id = CPAYIndex.Cash2;
			break;
		case ShopItemType.CASH3:	
			id = CPAYIndex.Cash3;
			break;
		case ShopItemType.CASH4:	
			id = CPAYIndex.Cash4;
			break;	
		}
		
		// This is an assignment, not an addition, so the field holds only the handler of the last
		// tile clicked.
		CPaymentUtil.paySuccessEnd = this.PaySuccessEnd;
		CPaymentUtil.Pay(id);
	}
	
	
	public void PaySuccessEnd() {
		
		bool pb2 = false;
		switch(type) {
		case ShopItemType.GOLD1:	
			Profile.UpdateGold(100);
			break;	
		case ShopItemType.GOLD2:
			Profile.UpdateGold(300);
			break;
		case ShopItemType.GOLD3:
			Profile.UpdateGold(700);
			pb2 = true;
			break;
		case ShopItemType.GOLD4:	
			Profile.UpdateGold(1200);
			pb2 = true;
			break;
		case ShopItemType.CASH1:	
			Profile.UpdateCash(50000);
			break;	
		case ShopItemType.CASH2:	
			Profile.UpdateCash(150000);
			break;
		case ShopItemType.CASH3:	
			Profile.UpdateCash(350000);
			pb2 = true;
			break;
		case ShopItemType.CASH4:	
			Profile.UpdateCash(600000);
			pb2 = true;
			break;	
		}
		
		// The third and fourth tiers of either currency also call Profile.PurchuseBig20.
		if(pb2) {
			Profile.PurchuseBig20();
		}
		
		Menu.INSTANCE.topbar.UpdateMoney();
	}
	
	
	/// <summary>
	/// The first click checks the tile and fires clickDelegate; while the tile stays checked,
	/// further clicks fire doubleClickDelegate.
	/// </summary>
	public override void SetCheck() {
		if(!isChecked) {
			isChecked = true;
			corners.gameObject.SetActive(true);
			
			if(clickDelegate != null) {
				clickDelegate(this);
			}
		}else {
			if(doubleClickDelegate != null) {
				doubleClickDelegate(this);
			}
		}
	}
	
	public override void SetCheckWithoutDelegate() {
		if(!isChecked) {
			isChecked = true;
			corners.gameObject.SetActive(true);
		}
	}
	
	public override void ReleaseCheck() {
		isChecked = false;
		corners.gameObject.SetActive(false);
	}
	
	public override void Refresh() {
				
		if(CutOffUtil.state == 1 || CutOffUtil.state == 2) {
			cutoffBg.gameObject.SetActive(true);
			cutoffGold.gameObject.SetActive(true);
			cutoffMoreBg.gameObject.SetActive(true);
			cutoffMoreLabel.gameObject.SetActive(true);
			
			labelGold.color = new Color(0.6f,0.6f,0.6f,0.6f);
			// Cash tiles map to 0–3 and gold tiles to 4–7, which picks the C or G prefix. Example:
			// cutoffs[0] = 1.2 gives "C60000" and "+20%". The +0.1 and +0.01 keep float error from
			// truncating the result to one less.
			int cashNum = (int)type-14;
			string des = cashNum >= 4 ? "G" : "C";
			cutoffGold.text = des+(int)(moneyGet[cashNum] * CutOffUtil.cutoffs[cashNum] + 0.1f);
			cutoffMoreLabel.text = "+" + (int)(CutOffUtil.cutoffs[cashNum] * 100 - 100 +0.01f) + "%";
		}else {
			cutoffBg.gameObject.SetActive(false);
			cutoffGold.gameObject.SetActive(false);
			cutoffMoreBg.gameObject.SetActive(false);
			cutoffMoreLabel.gameObject.SetActive(false);
			labelGold.color = Color.white;
			
		}
		
		if(type == ShopItemType.CASH4 || type == ShopItemType.GOLD4) {
			if(CPaymentUtil.isPayBig) {
				gameObject.SetActive(true);
			}else {
				gameObject.SetActive(false);
			}
		}
		
	}
}
