/*
 * Runs one modal dialog used by the menus and in-game screens. A caller picks its behaviour with a
 * TAG_* code plus an optional currency type, price, item index and receiver object, and Show
 * stores these in shared fields, rebuilds the dialog and plays the open tweens. ResetInfo first
 * hides every optional widget, then one SetType* method lays out the frame, buttons and bars for
 * that tag before the title and text are filled in. OK runs Confirm, which charges the price
 * through Profile and tells the requesting menu to refresh; cancel runs CancelAction, which reacts
 * for only a few tags; both close the box. A new tag needs matching cases in ResetInfo, Confirm
 * and, if cancel should do something, CancelAction.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Meant to exist once: Awake publishes it in INSTANCE, and other code reaches the dialog through
/// that field.
/// </summary>
public class MessageBox : MonoBehaviour
{
  /// <summary>
  /// Currency selectors for the type argument. Every check in this class compares against
  /// TYPE_CASH, so any value other than 0 is treated as gold, with a G suffix and a charge through
  /// UpdateGold.
  /// </summary>
  public const int TYPE_GOLD = 1;
  public const int TYPE_CASH = 0;
  /// <summary>
  /// Dialog kinds, used as case labels in ResetInfo, Confirm and CancelAction, so they must stay
  /// distinct. The numbering jumps from 25 to 116.
  /// </summary>
  public const int TAG_NOT_ENOUGH_MONEY = -1;
  public const int TAG_BUY_WEAPON = 0;
  public const int TAG_UPGRADE_WEAPON = 1;
  public const int TAG_BUY_MERCENARY = 2;
  public const int TAG_UPGRADE_MERCENARY = 3;
  public const int TAG_BUY_EXTRA = 4;
  public const int TAG_BUY_ITEM = 5;
  public const int TAG_BUY_MONEY = 6;
  public const int TAG_REPAIR_ARMOR = 7;
  public const int TAG_UPGRADE_ARMOR = 8;
  public const int TAG_BUY_GRENADE = 9;
  public const int TAG_BUY_BLOODBOX = 10;
  public const int TAG_BUY_SECOND_WEAPON = 11;
  public const int TAG_BUY_READY_EXTRA = 12;
  public const int TAG_BUY_NEW_EXTRA_BOX = 13;
  public const int TAG_BUY_ITEM_INGAME = 14;
  public const int TAG_OFFERWALL_FINISHED = 15;
  public const int TAG_PURCHASE_SUCCEED = 16;
  public const int TAG_FIRST_PURCHASE = 17;
  public const int TAG_VUNGLE_WATCHED = 18;
  public const int TAG_NO_WEAPON_EQUIPED = 19;
  public const int TAG_DAILY_BONUS_FINAL = 20;
  public const int TAG_EXIT = 21;
  public const int TAG_GIFT_RECEIVED = 22;
  public const int TAG_DISCOUNT = 23;
  public const int TAG_WEAPON_CHANGE = 24;
  public const int TAG_IAP_FAIL = 25;
  public const int TAG_BUY_REVIVE = 116;
  public const int TAG_EXIT_EDITUI_SAVE = 117;
  public const int TAG_SAVE_EDITUI_CONFIRM = 118;
  public const int TAG_RESET_EDITUI_CONFIRM = 119;
  public const int TAG_EXIT_FROM_PAUSE = 120;
  public const int TAG_NOT_ENOUGH_MONEY_IN_GAME = 121;
  public const int TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU = 122;
  public const int TAG_UNLOCK_MERCENARY = 123;
  public const int TAG_EQUIP_BOX_FULL = 124;
  public const int TAG_NOT_ENOUGH_MONEY_BUY_EQUIP_BOX = 125;
  public const int TAG_CONTACT_US = 126;
  public const int TAG_GAME_INFO = 127;
  public const int TAG_ADDITION_UNLOCK_LEVEL = 128;
  public const int TAG_UNLOCK_ARMOR = 129;
  /// <summary>
  /// Assigned in Awake; a second instance waking later would replace it.
  /// </summary>
  public static MessageBox INSTANCE;
  /// <summary>
  /// Root of the dialog's rendering. Awake turns it off, Show turns it on, and FadeEnd turns it off
  /// again once a close tween has finished.
  /// </summary>
  public GameObject camObj;
  /// <summary>
  /// Panel and scale tweens drive opening and closing; FadeEnd reads the panel tween's factor to
  /// tell whether the dialog ended open or closed.
  /// </summary>
  public TweenUIPanel panelTweener;
  public TweenScale scaleTweener;
  public UISprite bg;
  public Transform titleOffset;
  /// <summary>
  /// Optional title background; when assigned, ResetInfo stretches it to the width of the new
  /// title.
  /// </summary>
  public Transform titleBgOffset;
  public UILabel titleLabel;
  public UILabel introLabel;
  public UILabel moneyLabel;
  public Transform closeBtn;
  public Transform okBtn;
  /// <summary>
  /// Upgrade comparison bars; each receives old and new normalized stat arrays through SetProp.
  /// </summary>
  public MessageUpgradeBars weaponBars;
  public MessageUpgradeBars mercenaryBars;
  public MessageUpgradeBars armorBars;
  /// <summary>
  /// Holder for the grenade and bloodbox counters, positioned by the daily bonus, contact and game
  /// info layouts.
  /// </summary>
  public Transform itemOffset;
  public MessageWeaponChange weaponChangeOffset;
  public UILabel grenadeLabel;
  public UILabel bloodboxLabel;
  /// <summary>
  /// Receiver for SendMessage from Confirm and CancelAction. Only the five-argument Show assigns
  /// it, so tags whose handlers message it must be opened through that overload.
  /// </summary>
  private GameObject messageObject;
  public GameObject firstPurchuseObject;
  /// <summary>
  /// Amount shown and charged, in the currency chosen by type; Confirm passes it negated to
  /// UpdateCash or UpdateGold.
  /// </summary>
  private int money;
  /// <summary>
  /// Index into the name, level and pack tables for the chosen weapon, mercenary, addition or item
  /// pack; Gun1Change and Gun2Change overwrite it.
  /// </summary>
  private int itemIndex;
  private int type = TYPE_GOLD;
  /// <summary>
  /// An int field named tag, which hides the inherited Component.tag string inside this class; it
  /// holds the current TAG_* code.
  /// </summary>
  private int tag = TAG_NOT_ENOUGH_MONEY;
  /// <summary>
  /// Starts true so clicks do nothing before the first Show; Hide sets it again, which blocks a
  /// second OK or cancel while the close tween plays.
  /// </summary>
  public bool isHiding = true;

  private void Awake ()
  {
    // Hiding the camera here keeps the dialog invisible until Show.
    INSTANCE = this;
    camObj.SetActive (false);
  }

  /// <summary>
  /// Rebuilds the dialog from tag, type, money and itemIndex. Optional widgets are switched off
  /// first so nothing from the previous tag stays visible; each case then calls a layout method
  /// that re-enables what it needs and writes title and text. Cases that show a price call SetMoney
  /// after the layout. A tag with no case, or TAG_BUY_MONEY, gets only the reset, and the labels
  /// keep the previous dialog's text.
  /// </summary>
  private void ResetInfo ()
  {
    this.moneyLabel.gameObject.SetActive (false);
    this.closeBtn.gameObject.SetActive (false);
    this.weaponBars.gameObject.SetActive (false);
    this.mercenaryBars.gameObject.SetActive (false);
    this.armorBars.gameObject.SetActive (false);
    this.itemOffset.gameObject.SetActive (false);
    // These two may be unassigned, hence the null checks.
    if (this.firstPurchuseObject != null) {
      this.firstPurchuseObject.SetActive (false);
    }

    if (this.weaponChangeOffset != null) {
      this.weaponChangeOffset.gameObject.SetActive (false);
    }

    switch (tag) {
    // The missing amount is written with NGUI color markup instead of SetMoney, e.g. money 300
    // with TYPE_CASH gives "[ff4444]300 [abe3ff]C".
    case TAG_NOT_ENOUGH_MONEY:
      SetTypeBuy ();
      if (type == TYPE_CASH) {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]C";
      } else {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]G";
      }
		
      // One currency word chosen by type feeds both the title and the body, so they always name
      // the same currency.
      string currency = type == TYPE_CASH ? "绿币" : "金币";
      titleLabel.text = currency + "不足";
      introLabel.text = "你没有足够的" + currency + ".\n确认购买更多?";
      break;
    case TAG_BUY_WEAPON:
      SetTypeBuy ();
      SetMoney ();
      // WEAPON_NAMES is indexed directly, so itemIndex must be a valid weapon index or the lookup
      // throws.
      string gunName = Constants.WEAPON_NAMES [itemIndex];
      titleLabel.text = "购买" + gunName.ToLower ();
      introLabel.text = "确认购买[ffff00]" + gunName + "[abe3ff]? 购买这把武器将花费";
      break;
    case TAG_UPGRADE_WEAPON:
      SetTypeWeaponUpgrade ();
      SetMoney ();
      string upgradeGunName = Constants.WEAPON_NAMES [itemIndex];
      titleLabel.text = "升级" + upgradeGunName.ToLower ();
      introLabel.text = "确认升级[ffff00]" + upgradeGunName + "[abe3ff]? 升级这把武器将花费";

      // Compares the current level with the next one. Mathf.Max clamps a negative level to 0
      // before the table lookup, e.g. GetGunLevel returning -1 gives lookups at 0 and 0, so old
      // and new bars come out equal.
      int oldLevel = GunData.GetGunLevel (itemIndex);
      int newLevel = oldLevel + 1;
      WeaponProperty oldProp = BaseGameData.INSTANCE ().weapon.property (itemIndex, Mathf.Max (0, oldLevel));
      WeaponProperty newProp = BaseGameData.INSTANCE ().weapon.property (itemIndex, Mathf.Max (0, newLevel));

      // Each stat is scaled to a bar fraction: damage on a 0.6 power curve, so dmg 930 gives
      // (920/1840)^0.6 ≈ 0.66; accuracy acc/50 (25 → 0.5); fire rate inverted as 95/fRate (190 →
      // 0.5); reload inverted as (3850 − 2350)/3000 = 0.5; bingo/900 (450 → 0.5). A smaller fRate
      // or reloadTime therefore gives a longer bar.
      float oldDamage = Mathf.Pow (oldProp.dmg - 10f, 0.6f) / Mathf.Pow (1840f, 0.6f);
      float oldAccuracy = oldProp.acc / 50f;
      float oldFireRate = 95f / oldProp.fRate;
      float oldReloadTime = (3850f - oldProp.reloadTime) / 3000f;
      float oldBingo = oldProp.bingo / 900f;

      // The next level uses the same formulas, so old and new bars share one scale.
      float newDamage = Mathf.Pow (newProp.dmg - 10f, 0.6f) / Mathf.Pow (1840f, 0.6f);
      float newAccuracy = newProp.acc / 50f;
      float newFireRate = 95f / newProp.fRate;
      float newReloadTime = (3850f - newProp.reloadTime) / 3000f;
      float newBingo = newProp.bingo / 900f;

      // Both arrays keep the order damage, accuracy, fire rate, reload, bingo, so each index
      // compares the same stat.
      float[] oldProps = {oldDamage, oldAccuracy, oldFireRate, oldReloadTime, oldBingo};
      float[] newProps = {newDamage, newAccuracy, newFireRate, newReloadTime, newBingo};

      weaponBars.SetProp (oldProps, newProps);

      break;
    case TAG_BUY_MERCENARY:
      SetTypeBuy ();
      SetMoney ();
      string mercenaryName = Constants.MERCENARY_NAMES [itemIndex];
      titleLabel.text = "雇佣";
      introLabel.text = "确认雇佣[ffff00]" + mercenaryName + "[abe3ff]? 雇佣这个士兵将花费";
      break;
    case TAG_UPGRADE_MERCENARY:
      SetTypeMercenaryUpgrade ();
      SetMoney ();
      string upgradeMercenaryName = Constants.MERCENARY_NAMES [itemIndex];
      titleLabel.text = "升级";
      introLabel.text = "确认升级[ffff00]" + upgradeMercenaryName + "[abe3ff]? 升级这个士兵将花费";

      // Unlike the weapon case, the level is taken from Profile without clamping, and the next
      // level is simply level + 1.
      int oldMercenaryLevel = Profile.mercenary_level [itemIndex];
      int newMercenaryLevel = oldMercenaryLevel + 1;
      CMercenaryProperty oldMercenaryProp = BaseGameData.INSTANCE ().mercenary.property (itemIndex, oldMercenaryLevel);
      CMercenaryProperty newMercenaryProp = BaseGameData.INSTANCE ().mercenary.property (itemIndex, newMercenaryLevel);

      // Scaling: survive/200 (100 → 0.5); proficiency shifted by 37.5 over 58.5 (66.75 → 0.5);
      // headShot/22 (11 → 0.5); damage on a 0.7 power curve against 765 (765 → 1.0); fire rate
      // inverted as 150/frate (300 → 0.5).
      float oldSurvive = oldMercenaryProp.survive / 200f;
      float oldProficiency = (oldMercenaryProp.proficiency - 37.5f) / 58.5f;
      float oldHeadshot = oldMercenaryProp.headShot / 22f;
      float oldMercenaryDamage = Mathf.Pow (oldMercenaryProp.damage, 0.7f) / Mathf.Pow (765, 0.7f);
      float oldMercenaryFireRate = 150f / oldMercenaryProp.frate;

      float newSurvive = newMercenaryProp.survive / 200f;
      float newProficiency = (newMercenaryProp.proficiency - 37.5f) / 58.5f;
      float newHeadshot = newMercenaryProp.headShot / 22f;
      float newMercenaryDamage = Mathf.Pow (newMercenaryProp.damage, 0.7f) / Mathf.Pow (765, 0.7f);
      float newMercenaryFireRate = 150f / newMercenaryProp.frate;

      // Order is survive, proficiency, headshot, damage, fire rate in both arrays.
      float[] oldMercenaryProps = {oldSurvive, oldProficiency, oldHeadshot, oldMercenaryDamage, oldMercenaryFireRate};
      float[] newMercenaryProps = {newSurvive, newProficiency, newHeadshot, newMercenaryDamage, newMercenaryFireRate};

      mercenaryBars.SetProp (oldMercenaryProps, newMercenaryProps);

      break;
    case TAG_BUY_EXTRA:
      SetTypeBuy ();
      SetMoney ();
      string additionName = Constants.ADDITION_NAME [itemIndex];
      titleLabel.text = "购买加成";
      // Indices 0–2 sell one unit and higher indices two; Confirm grants the same count, e.g.
      // itemIndex 4 shows and adds 2.
      int itemNum = itemIndex < 3 ? 1 : 2;
      introLabel.text = "确认购买[ffff00]" + itemNum + "个" + additionName + "[abe3ff]? 购买加成将花费";
      break;
    case TAG_BUY_ITEM:
      SetTypeBuy ();
      SetMoney ();
      string itemName = String.Empty;
      // Pack contents by index: 0 one grenade, 1 one bloodbox, 2 five grenades, 3 five bloodboxes,
      // 4 three of each, 5 ten of each; Confirm grants the same counts. Any other index leaves the
      // name empty.
      switch (itemIndex) {
      case 0:
        itemName = "1个智能手雷";
        break;
      case 1:
        itemName = "1瓶补血剂";
        break;
      case 2:
        itemName = "5个智能手雷";
        break;
      case 3:
        itemName = "5瓶补血剂";
        break;
      case 4:
        itemName = "3个智能手雷和3瓶补血剂";
        break;
      case 5:
        itemName = "10个智能手雷和10瓶补血剂";
        break;
      }
      titleLabel.text = "购买道具";
      introLabel.text = "确认购买[ffff00]" + itemName + "[abe3ff]? 购买这些道具将花费";
      break;
    // No layout or text is set here, so only the reset above applies.
    case TAG_BUY_MONEY:
      break;
    case TAG_REPAIR_ARMOR:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "修理护甲";
      introLabel.text = "确认修理护甲? 修理护甲将花费";
      break;
    case TAG_UPGRADE_ARMOR:
      SetTypeArmorUpgrade ();
      SetMoney ();
      // Bars compare armor hit points at the current and next level, each divided by 300, e.g.
      // ArmorBlood 150 → 0.5.
      float oldBlood = Constants.ArmorBlood (Profile.armorLevel) / 300f;
      float newBlood = Constants.ArmorBlood (Profile.armorLevel + 1) / 300f;

      armorBars.SetProp (new float[]{oldBlood}, new float[]{newBlood});
		
      titleLabel.text = "升级并修理护甲";
      introLabel.text = "确认升级护甲? 护甲将花费";
      break;
    case TAG_BUY_GRENADE:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "购买智能手雷";
      introLabel.text = "确认购买1个智能手雷? 购买智能手雷将花费";
      break;
    case TAG_BUY_BLOODBOX:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "购买补血剂";
      introLabel.text = "确认购买1瓶补血剂? 购买补血剂将花费";
      break;
    case TAG_BUY_SECOND_WEAPON:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "unlock second";
      introLabel.text = "Are you sure you want to unlock second weapon bag? It will cost";
      break;
    case TAG_BUY_READY_EXTRA:
      SetTypeBuy ();
      SetMoney ();
      string readyAdditionName = Constants.ADDITION_NAME [itemIndex];
      titleLabel.text = "购买加成";
      // The ReadyMenuMedals.infoAdd text is appended after the price sentence.
      introLabel.text = "确认购买[ffff00]1个" + readyAdditionName + "[abe3ff]? 购买加成将花费" + ReadyMenuMedals.infoAdd;
      break;
    case TAG_BUY_NEW_EXTRA_BOX:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "购买加成栏";
      introLabel.text = "确认购买一个新的加成栏? 购买加成栏将花费";
      break;
    case TAG_BUY_ITEM_INGAME:
      SetTypeBuy ();
      SetMoney ();
      string inGameItemName = String.Empty;
      switch (itemIndex) {
      case 0:
        inGameItemName = "1个智能手雷";
        break;
      case 1:
        inGameItemName = "1瓶补血剂";
        break;
      case 2:
        inGameItemName = "5个智能手雷";
        break;
      case 3:
        inGameItemName = "5瓶补血剂";
        break;
      case 4:
        inGameItemName = "3个智能手雷和3瓶补血剂";
        break;
      case 5:
        inGameItemName = "10个智能手雷和10瓶补血剂";
        break;
      }
      titleLabel.text = "购买道具";
      introLabel.text = "确认购买[ffff00]" + inGameItemName + "[abe3ff]? 购买这些道具将花费";
      break;
    case TAG_OFFERWALL_FINISHED:
      SetTypeConfirm ();
      SetMoney ();
      titleLabel.text = "offerwall";
      introLabel.text = "Offerwall tasks finished, you can go to dailytask menu to claim your reward, and from offerwall you got";
      break;
    case TAG_PURCHASE_SUCCEED:
      SetTypeConfirm ();
      SetMoney ();
      titleLabel.text = "已支付";
      introLabel.text = "支付成功，你将会得到";
      break;
    case TAG_FIRST_PURCHASE:
      // The first-purchase layout shows firstPurchuseObject and ends with moneyLabel switched off,
      // so the amount written by SetMoney is not displayed.
      SetTypeFirstPurchuse ();
      SetMoney ();
      titleLabel.text = "已支付";
      introLabel.text = "你将会收到充值大礼包，包括50金币，10000绿币，5个智能手雷，5瓶补血剂，并且解锁所有加成，另外你将会得到";
      break;
    case TAG_VUNGLE_WATCHED:
      SetTypeConfirmWithClose ();
      titleLabel.text = "offerwall";
      introLabel.text = "Video watched. You should go to daily task menu to claim your reward.";
      break;
    case TAG_NO_WEAPON_EQUIPED:
      SetTypeConfirmWithClose ();
      titleLabel.text = "未装备";
      introLabel.text = "没有装备任何武器无法参加战斗，请先到武器店购买且装备武器";
      break;
    case TAG_DAILY_BONUS_FINAL:
      SetTypeDailyBonus ();
      titleLabel.text = "每日登录礼包";
      introLabel.text = "连续登录5天随机礼包";
      // Random.Range with int arguments excludes the upper bound: cash 2000–5000, gold 5–10,
      // grenades and bloodboxes 1–3 each. The rewards are granted here, while the dialog is built,
      // not in Confirm, so every Show with this tag grants a fresh roll.
      int cash = UnityEngine.Random.Range (2000, 5001);
      int gold = UnityEngine.Random.Range (5, 11);
      int grenade = UnityEngine.Random.Range (1, 4);
      int pill = UnityEngine.Random.Range (1, 4);
      moneyLabel.text = cash + " C   " + gold + " G";
      grenadeLabel.text = grenade + String.Empty;
      bloodboxLabel.text = pill + String.Empty;
      // Currency goes through UpdateCash and UpdateGold with positive amounts; the item counters
      // are changed directly and followed by UpdateAddition, the same call Confirm makes after
      // changing them.
      Profile.UpdateCash (cash);
      Profile.UpdateGold (gold);
      Profile.bloodboxNum += pill;
      Profile.grenadeNum += grenade;
      Profile.UpdateAddition ();
      break;
    case TAG_EXIT:
      SetTypeConfirmWithClose ();
      titleLabel.text = "退出游戏";
      introLabel.text = "确认要退出游戏？";
      break;
    case TAG_GIFT_RECEIVED:
      SetTypeConfirm ();
      SetMoney ();
      titleLabel.text = "收到礼品包";
      introLabel.text = "恭喜！ 你收到了";
      break;
    case TAG_DISCOUNT:
      SetTypeConfirmWithClose ();
      titleLabel.text = "打折促销";
      introLabel.text = "打折啦 !!! 确认去商店界面查看详细信息?";
      break;
    case TAG_WEAPON_CHANGE:
      SetTypeWeaponChange ();
      titleLabel.text = "更换武器";
      introLabel.text = "点击更换武器按钮更话武器";
      // The panel was activated by SetTypeWeaponChange just above, so it is refreshed only after
      // the layout call.
      weaponChangeOffset.Refresh ();

      break;
    case TAG_IAP_FAIL:
      SetTypeConfirmWithClose ();
      titleLabel.text = "error";
      introLabel.text = "Sorry. Game server is under maintenance. Please start up game later and you will get your purchased item.";
      break;
    case TAG_BUY_REVIVE:
      SetTypeBuy ();
      SetMoney ();
      titleLabel.text = "复活";
      introLabel.text = "确认复活? 复活将花费";
      break;
    case TAG_EXIT_EDITUI_SAVE:
      SetTypeConfirmWithClose ();
      titleLabel.text = "save";
      introLabel.text = "Save your custom layout";
      break;
    case TAG_RESET_EDITUI_CONFIRM:
      SetTypeConfirmWithClose ();
      titleLabel.text = "reset layout";
      introLabel.text = "Reset your Layout";
      break;
    case TAG_SAVE_EDITUI_CONFIRM:
      SetTypeConfirmWithClose ();
      titleLabel.text = "save your current layout";
      introLabel.text = "Sucks";
      break;
    case TAG_EXIT_FROM_PAUSE:
      SetTypeConfirmWithClose ();
      titleLabel.text = "退出任务";
      introLabel.text = "确认要退出任务?";
      break;
    case TAG_NOT_ENOUGH_MONEY_IN_GAME:
    // Same amount and title as TAG_NOT_ENOUGH_MONEY, but the body stops after saying the currency
    // is short, without offering to buy more.
    case TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU:
      SetTypeBuy ();
      if (type == TYPE_CASH) {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]C";
      } else {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]G";
      }

      string inGameCurrency = type == TYPE_CASH ? "绿币" : "金币";
      titleLabel.text = inGameCurrency + "不足";
      introLabel.text = "你没有足够的" + inGameCurrency + ".\n";
      break;
    case TAG_UNLOCK_MERCENARY:
      SetTypeConfirmWithClose ();
      titleLabel.text = "解锁雇佣兵";
      introLabel.text = "解锁雇佣兵[ff4444]" + Constants.MERCENARY_NAMES [itemIndex] + "[abe3ff].";
      break;
    case TAG_NOT_ENOUGH_MONEY_BUY_EQUIP_BOX:
      // The confirm layout keeps the close button hidden, so OK is the only way out of this
      // message.
      SetTypeConfirm ();

      if (type == TYPE_CASH) {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]C";
      } else {
        moneyLabel.text = "[ff4444]" + money + " [abe3ff]G";
      }

      string equipBoxCurrency = type == TYPE_CASH ? "绿币" : "金币";
      titleLabel.text = equipBoxCurrency + "不足";
      introLabel.text = "你没有足够的" + equipBoxCurrency + "来解锁加成栏.\n确认购买更多" + equipBoxCurrency + "?";
      break;
    case TAG_EQUIP_BOX_FULL:
      SetTypeConfirm ();
      // SetTypeConfirm turns moneyLabel on, so it is switched off again after the layout for this
      // message, which has no amount.
      this.moneyLabel.gameObject.SetActive (false);
      titleLabel.text = "加成栏不足";
      introLabel.text = "加成栏已经用完，请先卸下其它加成";
      break;
    case TAG_CONTACT_US:
      SetTypeContactUs ();
      // SetTypeContactUs never touches moneyLabel; this keeps it hidden regardless of what the
      // layout does.
      this.moneyLabel.gameObject.SetActive (false);
      titleLabel.text = "客服";
      introLabel.text = "示例游戏客服联系方式:\n微信搜索公众号：示例游戏\n客服邮箱：support@studio.example\n客服电话：000-00000000\n";
      break;
    case TAG_GAME_INFO:
      SetTypeGameInfo ();
      this.moneyLabel.gameObject.SetActive (false);
      titleLabel.text = "游戏信息";
      introLabel.text = "游戏名称：暗黑风暴\n开发商：示例科技有限公司\n版本号：v1.2.0" +
			"\n免责声明：本游戏的版权归示例科技有限公司所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场中国移动对此不承担任何法律责任。";
      break;
    case TAG_ADDITION_UNLOCK_LEVEL:
      SetTypeConfirm ();
      this.moneyLabel.gameObject.SetActive (false);
      titleLabel.text = "加成未解锁";
      // Two parallel tables indexed by itemIndex give the addition name and the level at which it
      // unlocks.
      introLabel.text = Constants.ADDITION_NAME [itemIndex] + "将在等级" + Constants.ADDTION_UNLOCK_LEVEL [itemIndex] + "解锁";
      break;
    case TAG_UNLOCK_ARMOR:
      SetTypeConfirm ();
      this.moneyLabel.gameObject.SetActive (false);
      titleLabel.text = "护甲未解锁";
      introLabel.text = "护甲栏将在等级5解锁";
      break;
    }
    // Runs after the switch so it measures the new title. The background width is the rendered
    // title width plus 100, at a fixed height of 47, e.g. relativeSize.x 4 at label scale 30 gives
    // 4 × 30 + 100 = 220.
    if (titleBgOffset != null) {
      float titleWidth = titleLabel.relativeSize.x * titleLabel.transform.localScale.x;
      titleBgOffset.transform.localScale = new Vector3 (titleWidth + 100, 47, 1);
    }
  }

  /// <summary>
  /// Called by CancelClick after Hide. Four tags react, each by SendMessage to messageObject:
  /// revive, exit from pause, in-game not enough money and unlock mercenary. The last two send the
  /// same message as OK. Every other tag just closes, and nothing is charged on cancel.
  /// </summary>
  private void CancelAction ()
  {
    switch (tag) {
    case TAG_BUY_REVIVE:
      messageObject.SendMessage ("CancelRevive");
      break;
    case TAG_EXIT_EDITUI_SAVE:
      break;
    case TAG_RESET_EDITUI_CONFIRM:
      break;
    case TAG_SAVE_EDITUI_CONFIRM:
      break;
    case TAG_EXIT_FROM_PAUSE:
      messageObject.SendMessage ("CloseExitDialog");
      break;
    case TAG_NOT_ENOUGH_MONEY_IN_GAME:
      messageObject.SendMessage ("OnQuitNoMoney");
      break;
    case TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU:
      break;
    case TAG_UNLOCK_MERCENARY:
      messageObject.SendMessage ("OnClickOK");
      break;
    }
  }

  /// <summary>
  /// Carries out the confirmed action for the current tag. Purchase tags subtract money from the
  /// currency chosen by type, apply the change to Profile and then call the owning menu's ...End
  /// method so it refreshes. Several tags do nothing and only close. After the switch the top bar
  /// money display is refreshed; the early return for TAG_DISCOUNT skips that refresh.
  /// </summary>
  private void Confirm ()
  {
    switch (tag) {
    case TAG_NOT_ENOUGH_MONEY:
    case TAG_NOT_ENOUGH_MONEY_BUY_EQUIP_BOX:
      // Inside the shop, this only switches to tab 2 when another tab is showing. Elsewhere, input
      // is blocked, SHOP is recorded as the target menu, tab 2 is preselected with entry 0 for
      // cash or 1 for gold, and the current menu is hidden.
      int menuNow = Menu.nowMenu;
      if (menuNow == MenuIndex.SHOP) {
        if (Constants.SHOP_CHECKED_TYPE != 2) {
          Menu.INSTANCE.shopMenu.SetCheckedType (2);
          Menu.INSTANCE.shopMenu.ShowItems (2, Constants.SHOP_CHECKED_INDEX [2], true);
        }
      } else {
        Menu.SetTouchable (false);
        Menu.targetMenu = MenuIndex.SHOP;
        Constants.SHOP_CHECKED_TYPE = 2;
        if (type == TYPE_CASH) {
          Constants.SHOP_CHECKED_INDEX [2] = 0;
        } else {
          Constants.SHOP_CHECKED_INDEX [2] = 1;
        }
        Menu.INSTANCE.GetMenu (menuNow).Hide ();
      }
      break;
    // Buying a weapon goes through the same upgradeGun call and UpgradeGunEnd refresh as upgrading
    // one.
    case TAG_BUY_WEAPON:
      if (type == TYPE_CASH) {
        // Charges pass the price negated; rewards elsewhere pass positive amounts to the same
        // methods.
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      GunData.upgradeGun (itemIndex);
      Menu.INSTANCE.weaponMenu.UpgradeGunEnd ();
      break;
    case TAG_UPGRADE_WEAPON:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }

      GunData.upgradeGun (itemIndex);
      Menu.INSTANCE.weaponMenu.UpgradeGunEnd ();
      break;
    case TAG_BUY_MERCENARY:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      // Hiring and upgrading a mercenary both just increment its stored level.
      Profile.mercenary_level [itemIndex]++;
      Menu.INSTANCE.mercenaryMenu.UpgradeMercenaryEnd ();
      break;
    case TAG_UPGRADE_MERCENARY:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      Profile.mercenary_level [itemIndex]++;
      Menu.INSTANCE.mercenaryMenu.UpgradeMercenaryEnd ();
      break;
    case TAG_BUY_EXTRA:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      // Grants 1 for indices below 3 and 2 otherwise, matching the count shown in ResetInfo.
      Profile.additional_count [itemIndex] += itemIndex < 3 ? 1 : 2;
      Profile.UpdateAddition ();
      Menu.INSTANCE.shopMenu.ExtraBuyEnd ();
      break;
    case TAG_BUY_ITEM:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }

      // These flags tell ItemBuyEnd which counters changed, e.g. index 4 sets both.
      bool grenade = false, blood = false;

      switch (itemIndex) {
      case 0:
        Profile.grenadeNum++;
        grenade = true;
        break;
      case 1:
        Profile.bloodboxNum++;
        blood = true;
        break;
      case 2:
        Profile.grenadeNum += 5;
        grenade = true;
        break;
      case 3:
        Profile.bloodboxNum += 5;
        blood = true;
        break;
      case 4:
        Profile.grenadeNum += 3;
        Profile.bloodboxNum += 3;
        grenade = true;
        blood = true;
        break;
      case 5:
        Profile.grenadeNum += 10;
        Profile.bloodboxNum += 10;
        grenade = true;
        blood = true;
        break;
      }
      Profile.UpdateAddition ();
      Menu.INSTANCE.shopMenu.ItemBuyEnd (grenade, blood);
      break;
    case TAG_BUY_MONEY:
      break;
    case TAG_REPAIR_ARMOR:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }

      // Repair refills armor to the maximum for the current level.
      Profile.armorBlood = Constants.ArmorBlood (Profile.armorLevel);
      Profile.UpdateArmor ();
      Menu.INSTANCE.readyMenu.RepairArmorEnd ();
      break;
    case TAG_UPGRADE_ARMOR:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }

      // The level rises before the refill, so armor is filled to the new level's maximum; swapping
      // these lines would refill to the old maximum.
      Profile.armorLevel++;
      Profile.armorBlood = Constants.ArmorBlood (Profile.armorLevel);
      Profile.UpdateArmor ();
      Menu.INSTANCE.readyMenu.UpgradeArmorEnd ();
      break;
    case TAG_BUY_GRENADE:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      Profile.grenadeNum++;
      Profile.UpdateAddition ();
      Menu.INSTANCE.readyMenu.BuyItemEnd (true, false);
      break;
    case TAG_BUY_BLOODBOX:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      Profile.bloodboxNum++;
      Profile.UpdateAddition ();
      Menu.INSTANCE.readyMenu.BuyItemEnd (false, true);
      break;
    case TAG_BUY_SECOND_WEAPON:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      // One more weapon slot can be equipped after this purchase.
      Profile.can_equip_num++;
      Profile.UpdateWeapon ();
      Menu.INSTANCE.readyMenu.BuyItemEnd (true, false);
      break;
    case TAG_BUY_READY_EXTRA:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      Profile.additional_count [itemIndex]++;
      Profile.UpdateAddition ();
      Menu.INSTANCE.readyMenu.BuyExtraEnd ();
      break;
    case TAG_BUY_NEW_EXTRA_BOX:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }
      Profile.additional_box_count++;
      Profile.UpdateAddition ();
      Menu.INSTANCE.readyMenu.BuyExtraBoxEnd ();
      break;
    case TAG_DISCOUNT:
      // Does nothing while the first-purchase or daily-bonus menu is open. Otherwise it opens shop
      // tab 2 like the not-enough-money case, but keeps whichever entry was last selected on that
      // tab.
      if (Menu.INSTANCE.firstPurchaseMenu.gameObject.activeInHierarchy || Menu.INSTANCE.dailyBonusMenu.gameObject.activeInHierarchy) {
        return;
      }
      int discountMenuNow = Menu.nowMenu;
      if (discountMenuNow == MenuIndex.SHOP) {
        if (Constants.SHOP_CHECKED_TYPE != 2) {
          Menu.INSTANCE.shopMenu.SetCheckedType (2);
          Menu.INSTANCE.shopMenu.ShowItems (2, Constants.SHOP_CHECKED_INDEX [2], true);
        }
      } else {
        Menu.SetTouchable (false);
        Menu.targetMenu = MenuIndex.SHOP;
        Constants.SHOP_CHECKED_TYPE = 2;
        Menu.INSTANCE.GetMenu (discountMenuNow).Hide ();
      }
      break;
    case TAG_BUY_ITEM_INGAME:
      if (type == TYPE_CASH) {
        Profile.UpdateCash (-money);
      } else {
        Profile.UpdateGold (-money);
      }

      switch (itemIndex) {
      case 0:
        Profile.grenadeNum++;
        break;
      case 1:
        Profile.bloodboxNum++;
        break;
      case 2:
        Profile.grenadeNum += 5;
        break;
      case 3:
        Profile.bloodboxNum += 5;
        break;
      case 4:
        Profile.grenadeNum += 3;
        Profile.bloodboxNum += 3;
        break;
      case 5:
        Profile.grenadeNum += 10;
        Profile.bloodboxNum += 10;
        break;
      }
      Profile.UpdateAddition ();
      // The in-game purchase notifies the in-game grenade and bloodbox panel instead of a menu.
      SingletonMonoBehaviour<InGameRoot>.instance.inGameUI.inGameBuyGrenadeBlood.ItemBuyEnd ();
      break;
    case TAG_WEAPON_CHANGE:
      Menu.INSTANCE.weaponMenu.info.Refresh ();
      Menu.INSTANCE.weaponMenu.RefreshAllItems ();
      break;
    case TAG_PURCHASE_SUCCEED:
      break;
    case TAG_FIRST_PURCHASE:
      if (Menu.INSTANCE != null && Menu.INSTANCE.shopMenu != null && Menu.INSTANCE.shopMenu.gameObject != null) {
        // The grant needs the shop menu to exist. It unlocks every addition from index 3 up and
        // adds 3 of each, leaving indices 0–2 alone, then adds 5 grenades, 5 bloodboxes, 10000
        // cash and 50 gold.
        for (int i = 3, j = Profile.additional_locked.Length; i < j; i++) {
          Profile.additional_locked [i] = false;
          Profile.additional_count [i] += 3;
        }
        Profile.grenadeNum += 5;
        Profile.bloodboxNum += 5;
        Profile.UpdateAddition ();
        Profile.UpdateCash (10000);
        Profile.UpdateGold (50);
        // Each refresh has its own empty catch, so a missing shop or in-game UI does not stop the
        // other refresh or the top bar update.
        try {
          Menu.INSTANCE.shopMenu.RefreshAll ();
        } catch (Exception) {
        }
        try {
          SingletonMonoBehaviour<InGameRoot>.instance.inGameUI.topbar.SetBloodGrenadeInfo ();
        } catch (Exception) {
        }
      }
      break;
    case TAG_OFFERWALL_FINISHED:
      break;
    case TAG_VUNGLE_WATCHED:
      break;
    case TAG_NO_WEAPON_EQUIPED:
      Menu.INSTANCE.readyMenu.ChangeWeapon ();
      break;
    case TAG_EXIT:
      Application.Quit ();
      break;
    case TAG_BUY_REVIVE:
      SingletonMonoBehaviour<InGameRoot>.instance.inGameUI.successFail.DoRevive ();
      break;
    case TAG_EXIT_EDITUI_SAVE:
      break;
    case TAG_RESET_EDITUI_CONFIRM:
      break;
    case TAG_SAVE_EDITUI_CONFIRM:
      break;
    case TAG_EXIT_FROM_PAUSE:
      messageObject.SendMessage ("ExitGameDirect");
      break;
    case TAG_NOT_ENOUGH_MONEY_IN_GAME:
      messageObject.SendMessage ("OnQuitNoMoney");
      break;
    case TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU:
      break;
    case TAG_UNLOCK_MERCENARY:
      messageObject.SendMessage ("OnClickOK");
      break;
    }

    // Runs for every tag that reaches this point, so the displayed money follows any charge made
    // above.
    if (Menu.INSTANCE != null && Menu.INSTANCE.topbar != null && Menu.INSTANCE.topbar.gameObject != null) {
      Menu.INSTANCE.topbar.UpdateMoney ();
    }
  }

  /// <summary>
  /// Standard 150-high frame with the amount row. The close button is not activated, so OK is the
  /// only button.
  /// </summary>
  private void SetTypeConfirm ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.bg.transform.localScale = new Vector3 (600, 150, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 102, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 60, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, -40, -10);
    this.closeBtn.localPosition = new Vector3 (292, 25f, 0);
    this.okBtn.localPosition = new Vector3 (225, -125, 0);
  }

  /// <summary>
  /// Same geometry as SetTypeConfirm plus the close button, which gives the player a cancel path.
  /// </summary>
  private void SetTypeBuy ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.closeBtn.gameObject.SetActive (true);
    this.bg.transform.localScale = new Vector3 (600, 150, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 102, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 60, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, -40, -10);
    this.closeBtn.localPosition = new Vector3 (292, 25f, 0);
    this.okBtn.localPosition = new Vector3 (225, -125, 0);
  }

  /// <summary>
  /// Taller frame for the stat bars: 280 high against 150, with OK at −(280/2 + 50) = −190, the
  /// same rule that puts it at −125 in the 150 layouts.
  /// </summary>
  private void SetTypeWeaponUpgrade ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.closeBtn.gameObject.SetActive (true);
    this.weaponBars.gameObject.SetActive (true);

    WeaponProperty wp = BaseGameData.INSTANCE ().weapon.property (itemIndex, GunData.gunLevel [itemIndex]);

    this.bg.transform.localScale = new Vector3 (600, 280, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 168, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 120, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, 30, -10);
    this.closeBtn.localPosition = new Vector3 (292, 90, 0);
    this.okBtn.localPosition = new Vector3 (225, -190, 0);
  }

  /// <summary>
  /// Hides the amount row and the close button and makes the frame 250 high for the weapon-change
  /// panel.
  /// </summary>
  private void SetTypeWeaponChange ()
  {
    this.moneyLabel.gameObject.SetActive (false);
    this.closeBtn.gameObject.SetActive (false);
    this.weaponChangeOffset.gameObject.SetActive (true);

    this.bg.transform.localScale = new Vector3 (600, 250, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 155, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 105, -10);
    this.okBtn.localPosition = new Vector3 (225, -175, 0);
  }

  /// <summary>
  /// Same frame as the weapon upgrade, except the amount row sits 15 units higher.
  /// </summary>
  private void SetTypeMercenaryUpgrade ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.closeBtn.gameObject.SetActive (true);
    this.mercenaryBars.gameObject.SetActive (true);

    this.bg.transform.localScale = new Vector3 (600, 280, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 168, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 120, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, 45, -10);
    this.closeBtn.localPosition = new Vector3 (292, 90, 0);
    this.okBtn.localPosition = new Vector3 (225, -190, 0);
  }

  /// <summary>
  /// Mid-size frame, 200 high, for the single armor bar.
  /// </summary>
  private void SetTypeArmorUpgrade ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.closeBtn.gameObject.SetActive (true);
    this.armorBars.gameObject.SetActive (true);

    this.bg.transform.localScale = new Vector3 (600, 200, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 130, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 80, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, 0, -10);
    this.closeBtn.localPosition = new Vector3 (292, 50, 0);
    this.okBtn.localPosition = new Vector3 (225, -150, 0);
  }
	

  /// <summary>
  /// Enables close but not moneyLabel, so these tags show no amount. The body text sits 10 units
  /// lower than in the buy layout.
  /// </summary>
  private void SetTypeConfirmWithClose ()
  {
    this.closeBtn.gameObject.SetActive (true);
    this.bg.transform.localScale = new Vector3 (600, 150, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 102, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 50, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, -30, -10);
    this.closeBtn.localPosition = new Vector3 (292, 25f, 0);
    this.okBtn.localPosition = new Vector3 (225, -125, 0);
  }
	
  /// <summary>
  /// The amount row moves left, and the item counters sit beside it on the same line.
  /// </summary>
  private void SetTypeDailyBonus ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    this.itemOffset.gameObject.SetActive (true);
    this.bg.transform.localScale = new Vector3 (600, 200, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 130, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 67, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (-100, -20, -10);
    this.itemOffset.localPosition = new Vector3 (20, -20, -10);
    this.closeBtn.localPosition = new Vector3 (292, 50, 0);
    this.okBtn.localPosition = new Vector3 (225, -150, 0);
  }

  /// <summary>
  /// Sets positions only and activates no widgets, so only what ResetInfo left on is shown.
  /// </summary>
  private void SetTypeContactUs ()
  {
    this.bg.transform.localScale = new Vector3 (600, 193, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 122, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 85, -10);
    this.itemOffset.localPosition = new Vector3 (20, -20, -10);
    this.closeBtn.localPosition = new Vector3 (292, 50, 0);
    this.okBtn.localPosition = new Vector3 (225, -150, 0);
  }

  /// <summary>
  /// Larger frame, 265 high, to fit the multi-line game information text.
  /// </summary>
  private void SetTypeGameInfo ()
  {
    this.bg.transform.localScale = new Vector3 (590.6250f, 265f, 1f);
    this.titleOffset.localPosition = new Vector3 (-294.7253f, 159.2001f, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240f, 114.9155f, -10);
    this.itemOffset.localPosition = new Vector3 (20, -20, -10);
    this.closeBtn.localPosition = new Vector3 (292, 50, 0);
    this.okBtn.localPosition = new Vector3 (219.0914f, -182.0999f, 0);
  }

  /// <summary>
  /// Ends with moneyLabel off and, when assigned, firstPurchuseObject shown below the text.
  /// </summary>
  private void SetTypeFirstPurchuse ()
  {
    this.moneyLabel.gameObject.SetActive (true);
    if (this.firstPurchuseObject != null) {
      this.firstPurchuseObject.SetActive (true);
      this.firstPurchuseObject.transform.localPosition = new Vector3 (-78, -64, 0);
    }
    this.moneyLabel.gameObject.SetActive (false);
    this.bg.transform.localScale = new Vector3 (600, 200, 1f);
    this.titleOffset.localPosition = new Vector3 (-300, 127, 0);
    this.introLabel.transform.localPosition = new Vector3 (-240, 67, -10);
    this.moneyLabel.transform.localPosition = new Vector3 (0, -40, -10);
    this.closeBtn.localPosition = new Vector3 (292, 25f, 0);
    this.okBtn.localPosition = new Vector3 (225, -125, 0);
  }

  /// <summary>
  /// Writes the plain amount and currency letter without color markup, e.g. money 500 with
  /// TYPE_CASH gives "500 C".
  /// </summary>
  private void SetMoney ()
  {
    if (type == TYPE_CASH) {
      moneyLabel.text = money + " C";
    } else {
      moneyLabel.text = money + " G";
    }
  }

  /// <summary>
  /// Also records the receiver for SendMessage. Unlike the four-argument overload, it does not
  /// activate this GameObject or play a sound. Fields are stored before ResetInfo because the
  /// layout reads them, and ResetFactor then rewinds both tweens so each opening starts from the
  /// closed state.
  /// </summary>
  public void Show (int tag, int type, int money, int itemIndex, GameObject messageObject)
  {
    this.messageObject = messageObject;
    this.camObj.SetActive (true);
    this.isHiding = false;

    this.tag = tag;
    this.type = type;
    this.money = money;
    this.itemIndex = itemIndex;
    ResetInfo ();
    ResetFactor ();		    	

    // Opening timing: the panel starts after 0.05 s and both tweens run for 0.2 s.
    panelTweener.delay = 0.05f;
    panelTweener.duration = 0.2f;
    scaleTweener.duration = 0.2f;

    panelTweener.Play (true);
    scaleTweener.Play (true);
  }

  /// <summary>
  /// Leaves messageObject unchanged from any earlier call. It also activates this GameObject, then
  /// plays an error sound for the four not-enough-money tags and a toast sound for every other tag.
  /// </summary>
  public void Show (int tag, int type = 0, int money = 0, int itemIndex = 0)
  {
    this.camObj.SetActive (true);
    this.gameObject.SetActive (true);

    this.isHiding = false;

    this.tag = tag;
    this.type = type;
    this.money = money;
    this.itemIndex = itemIndex;
    ResetInfo ();
    ResetFactor ();		    	

    panelTweener.delay = 0.05f;

    panelTweener.duration = 0.2f;
    scaleTweener.duration = 0.2f;

    panelTweener.Play (true);
    scaleTweener.Play (true);

    switch (tag) {
    case MessageBox.TAG_NOT_ENOUGH_MONEY_IN_GAME:
    case MessageBox.TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU:
    case MessageBox.TAG_NOT_ENOUGH_MONEY_BUY_EQUIP_BOX:
    case MessageBox.TAG_NOT_ENOUGH_MONEY:
      AudioManager.INSTANCE.Play ("error");
      break;
    default:
      AudioManager.INSTANCE.Play ("toast");
      break;
    }
  }
	
  /// <summary>
  /// Marks the dialog as closing at once so further clicks are ignored, then plays both tweens
  /// backwards. The scale tween runs twice as long as the panel tween, 0.4 s against 0.2 s, and the
  /// camera stays on until FadeEnd runs.
  /// </summary>
  private void Hide ()
  {
    isHiding = true;
    panelTweener.duration = 0.2f;
    scaleTweener.duration = 0.4f;

    panelTweener.Play (false);
    scaleTweener.Play (false);
  }
	
  /// <summary>
  /// Both tweens are rewound to their factor and start state before playing forward.
  /// </summary>
  private void ResetFactor ()
  {
    panelTweener.ResetFactor ();
    scaleTweener.ResetFactor ();

    panelTweener.ResetStart ();
    scaleTweener.ResetStart ();
  }
	
  /// <summary>
  /// Confirm runs before Hide so the action still reads the current tag. The isHiding check then
  /// turns a second click during the close tween into a no-op.
  /// </summary>
  public void OKClick ()
  {
    if (isHiding) {
      return;
    }

    Confirm ();
    Hide ();
    AudioManager.INSTANCE.Play ("blue_btn");
  }
	
  /// <summary>
  /// Ignored during the tutorial, so dialogs shown there can only be closed with OK. Here Hide runs
  /// before CancelAction, the reverse of OKClick.
  /// </summary>
  public void CancelClick ()
  {
    if (Profile.isTutorial) {
      return;
    }
    if (isHiding) {
      return;
    }
    Hide ();

    CancelAction ();

    AudioManager.INSTANCE.Play ("blue_btn");
  }

  /// <summary>
  /// A panel factor below 0.5 means the close tween has finished, so the camera is switched off.
  /// Above 0.5 the dialog is open and nothing changes; exactly 0.5 also changes nothing.
  /// </summary>
  public void FadeEnd ()
  {
    float factor = this.panelTweener.tweenFactor;
    if (factor > 0.5f) {
    } else if (factor < 0.5f) {
      this.camObj.SetActive (false);
    }
  }

  /// <summary>
  /// Reads the primary weapon before Change1 runs and passes it the weapon held in itemIndex. The
  /// earlier primary is then kept in itemIndex, so the next change call receives the weapon that
  /// was just replaced.
  /// </summary>
  public void Gun1Change ()
  {
    int gun1 = Profile.primitive_weapon;
    this.weaponChangeOffset.Change1 (itemIndex);
    this.itemIndex = gun1;
  }

  /// <summary>
  /// Mirrors Gun1Change for the secondary slot: itemIndex afterwards holds the secondary weapon
  /// read before Change2 ran.
  /// </summary>
  public void Gun2Change ()
  {
    int gun2 = Profile.secondary_weapon;
    this.weaponChangeOffset.Change2 (itemIndex);
    this.itemIndex = gun2;
  }
}
