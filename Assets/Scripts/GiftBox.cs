/*
 * Singleton popup offering up to three paid gift packages. ShowGift picks the package after the
 * last one bought, skipping any whose main reward is already owned. Show opens the panel and
 * pauses the level when isInGame is set. OnClickOk starts payment, and PaySuccess grants the
 * rewards, records the package, refreshes the menus and plays the close tweens. FadeEnd hides the
 * camera and resumes the level once the panel tween is below half.
 */
using System;
using UnityEngine;

public class GiftBox : MonoBehaviour
{
	
		public CGiftBoxEnum currentType;
		public static GiftBox INSTANCE;
		public GameObject camObj;
		public TweenUIPanel panelTween;
		public TweenScale scaleTween;
		public GameObject seniorNode;
		public GameObject advancedNode;
		public GameObject luxuryNode;
		bool isHide = false;
		public UILabel origPirce;
		public UILabel newPrice;
		public bool isInGame = false;
		/// <summary>
		/// Starting at -20 means the 20 s cooldown has passed as soon as Time.time is above 0.
		/// </summary>
		float lastShowTime = -20;
	
		void Awake ()
		{
				INSTANCE = this;
				camObj.SetActive (false);
		}
	
		void Start ()
		{
		}
	
		/// <summary>
		/// With isPayBig, indices 0 to 2 can be offered; otherwise only 0 and 1.
		/// </summary>
		public int showGiftNumber {
				get{ return CPaymentUtil.isPayBig ? 3 : 2;}
		}
	
		public void ShowGiftWithTimeAndChance ()
		{
				if (Time.time - lastShowTime > 20f) {
						// Once the cooldown has passed, each call has a 20% chance; the cooldown
						// restarts only on a successful roll.
						if (UnityEngine.Random.Range (0f, 1f) < 0.2f) {
								ShowGift ();
								lastShowTime = Time.time;
						}
				}
		}

		public int ShowGiftIndex ()
		{
				// 3 is past every offerable index, so ShowGift shows nothing during the tutorial.
				if (Profile.isTutorial) {
						return 3;
				}
				// The skips check the same rewards that PaySuccess grants: gun 3, gun 6 and
				// mercenary 2. Example: GiftIndex 0 gives index 1, and if gun 6 is unlocked the
				// index becomes 2.
				int index = Profile.GiftIndex + 1;
				if (index <= showGiftNumber - 1 && index >= 0) {
						if (index == 0 && GunData.IsGunUnlocked (3)) {
								index++;
						}
						if (index == 1 && GunData.IsGunUnlocked (6)) {
								index++;
						}
						if (index == 2 && index <= showGiftNumber - 1 && !Profile.mercenary_isLocked [2] && Profile.mercenary_level [2] > 0) {
								index++;
						}
				}
				return index;
		}

		public void ShowGift ()
		{
				int index = ShowGiftIndex ();
				// An index at or past showGiftNumber means there is nothing left to offer.
				if (index <= showGiftNumber - 1) {
						Show ((CGiftBoxEnum)index);
				}
		}
		public void Show (CGiftBoxEnum type)
		{
				if (isInGame) {
						SingletonMonoBehaviour<InGameRoot>.instance.levelManager.DoPause ();
				}
				this.currentType = type;
				isHide = false;
				camObj.SetActive (true);
				seniorNode.SetActive (false);
				advancedNode.SetActive (false);
				luxuryNode.SetActive (false);
				// Both tweens are rewound before they play forward, so a reopened popup animates
				// from closed.
				panelTween.ResetFactor ();
				panelTween.ResetStart ();
				scaleTween.ResetFactor ();
				scaleTween.ResetStart ();
				panelTween.delay = 0.05f;
				panelTween.duration = 0.02f;
				scaleTween.duration = 0.02f;
				panelTween.Play (true);
				scaleTween.Play (true);
				switch (this.currentType) {
				case CGiftBoxEnum.luxuryPackage:
						luxuryNode.SetActive (true);
						// The prices are NGUI colour-tagged strings of the form [rrggbb]text.
						origPirce.text = "[5a7b84]25";
						newPrice.text = "[ffeb00]15[cbf5fb]元";
						break;
				case CGiftBoxEnum.advancedPackage:
						advancedNode.SetActive (true);
						origPirce.text = "[5a7b84]40";
						newPrice.text = "[ffeb00]20[cbf5fb]元";
						break;
				case CGiftBoxEnum.seniorAdditioPackage:
						seniorNode.SetActive (true);
						origPirce.text = "[5a7b84]75";
						newPrice.text = "[ffeb00]30[cbf5fb]元";
						break;
				}
		}
	
		public void FadeEnd ()
		{
				float factor = panelTween.tweenFactor;
				// Above half means the opening tween has just finished and below half means the
				// closing one has; exactly 0.5 does nothing.
				if (factor > 0.5f) {
						return;
				} else if (factor < 0.5f) {
						camObj.SetActive (false);
						if (isInGame) {
								SingletonMonoBehaviour<InGameRoot>.instance.levelManager.DoResume ();
						}
			
				}
		}

		public void OnClickOk ()
		{
				// Payment cannot start once the popup is closing.
				if (isHide) {
						return;
				}
				switch (currentType) {
				case CGiftBoxEnum.luxuryPackage:
						CPaymentUtil.Pay (CPAYIndex.GiftBox1);
						break;
				case CGiftBoxEnum.advancedPackage:
				
						CPaymentUtil.Pay (CPAYIndex.GiftBox2);
						break;
				case CGiftBoxEnum.seniorAdditioPackage:
						CPaymentUtil.Pay (CPAYIndex.GiftBox3);
						break;
				}
		}

		public void PaySuccess ()
		{
				switch (currentType) {
				case CGiftBoxEnum.luxuryPackage:
						GunData.upgradeGun (3);
						Profile.additional_count [3] += 4;
						Profile.additional_locked [3] = false;
						Profile.UpdateGold (80);
						Profile.UpdateWeapon ();
						Profile.UpdateAddition ();
						break;
				case CGiftBoxEnum.advancedPackage:
						GunData.upgradeGun (6);
						Profile.additional_count [4] += 4;
						Profile.additional_locked [4] = false;
						Profile.additional_count [5] += 4;
						Profile.additional_locked [5] = false;
						Profile.UpdateWeapon ();
						Profile.UpdateAddition ();
						break;
				case CGiftBoxEnum.seniorAdditioPackage:
						Profile.mercenary_isLocked [2] = false;
						Profile.mercenary_level [2] = 1;
						// Each item already owned turns into gold (1000, 500 or 300), and each
						// missing item is granted as a count of 1. Example: owning items 2 and 0
						// only gives 1300 gold and sets item 1 to 1.
						int get = 0;
						if (Profile.additional_count [2] > 0) {
								get += 1000;
						} else {
								Profile.additional_count [2] = 1;
						}
						if (Profile.additional_count [1] > 0) {
								get += 500;
						} else {
								Profile.additional_count [1] = 1;
						}
						if (Profile.additional_count [0] > 0) {
								get += 300;
						} else {
								Profile.additional_count [0] = 1;
						}
						Profile.UpdateGold (get);
						Profile.UpdateMercenary ();
						Profile.UpdateAddition ();
						break;
				}
				// Storing the bought index makes ShowGiftIndex start from the next package.
				Profile.GiftIndex = (int)currentType;
				// Each refresh is wrapped on its own so that one failure still lets the other
				// refreshes and the close animation run.
				try {
						Menu.INSTANCE.weaponMenu.RefreshAllItems ();
				} catch (System.Exception e) {
						Debug.Log (e.ToString ());
				}	
				try {
						Menu.INSTANCE.readyMenu.medals.Refresh ();
				} catch (System.Exception e) {
						Debug.Log (e.ToString ());
				}	
				try {
						Menu.INSTANCE.topbar.UpdateMoney ();
				} catch (System.Exception e) {
						Debug.Log (e.ToString ());
				}
				isHide = true;
				panelTween.duration = 0.2f;
				scaleTween.duration = 0.4f;
				panelTween.Play (false);
				scaleTween.Play (false);
		}
		public void OnClickCancel ()
		{
				isHide = true;
				panelTween.duration = 0.2f;
				scaleTween.duration = 0.4f;
				panelTween.Play (false);
				scaleTween.Play (false);
		}
}
