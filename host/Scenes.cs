// The two scenes the Unity editor would have built (the menu scene and "_game"), as C# that builds them the way Unity's
// scene loader does: roots inactive, hierarchy and components, serialized fields set, then the roots activated (Awake and
// OnEnable run in hierarchy order; objects that start hidden wake on their first activation). Serialized references are
// wired by reflection: a child per public field of component type named after the field, N elements for array fields
// (sizes below), concrete types for abstract field types; then what else the editor held: types, indices, tweens and
// their receivers, button messages, the names the code looks up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public const string MENU = "menu";
	public const string GAME = "_game";
	/// <summary>
	/// Tutorial steps sit on this layer. The menu camera's mask leaves out bit 10 (1 &lt;&lt; 10 =
	/// 1024), and the tutorial camera's mask holds only that bit.
	/// </summary>
	const int TUTORIAL_LAYER = 10;
	/// <summary>
	/// Also matches private methods, so OnClick, OnDrag and FadeEnd are found however they are
	/// declared.
	/// </summary>
	const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Wire fills only fields declared in this assembly, and Add wires only components whose types
	/// come from it.
	/// </summary>
	static readonly Assembly gameCode = typeof(Menu).Assembly;
	/// <summary>
	/// Element counts for array fields, keyed "Type.field". An array field that is not listed gets
	/// length 0.
	/// </summary>
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
		{"FirstpageStars.stars", 8}, {"MissionMenuPointController.points", 10}, {"MissionMenuPointNew.circles", 3},
		{"ReadyMenuInfo.medalEquips", 5}, {"ReadyMenuMedals.medals", 8}, {"ShopMenu.itemControllers", 2},
		{"ShopMenu.packageControllers", 2}, {"ShopMenu.bankControllers", 2}, {"ShopMenuInfo.panelTweeners", 3},
		{"ShopMenuInfo.medals", 8}, {"ShopMenuButtons.contentTweeners", 1}, {"ShopMenuArrow.arrows", 3},
		{"MercenaryMenu.items", Constants.MERCENARY_NAMES.Length}, {"MercenaryMenu.bars", 5}, {"WeaponMenu.contentTweeners", 1},
		{"WeaponMenuButtons.mainBtnTweeners", 1}, {"WeaponMenuButtons.infoBtnTweeners", 1}, {"WeaponMenuAmmoEffect.ammoLabels", 3},
		{"WeaponMenuShow.skillObjs", 6}, {"MoreMenu.contentTweener", 1}, {"DailyTaskMenu.items", 4}, {"DailyBonusMenu.items", 5},
		{"MessageUpgradeBars.baseTrans", 5}, {"MessageUpgradeBars.upgradeTrans", 5}, {"InGameBuyGrenadeBlood.contentTweeners", 1},
		{"EndMessageBox.extraSprites", 1}, {"EndMessageBox.additionIcons", 8}, {"EndMessageBox.mercenarys", Constants.MERCENARY_NAMES.Length},
		{"Cloud.clouds", 4}
	};
	// fields whose component sits on the object itself (or on the box the script shows), not on a child
	static readonly string[] onSelf = {"panelTweener", "panelTween", "scaleTweener", "scaleTween", "FirstpageStar.sprite",
		"FirstpageStar.trans", "WeaponMenuAmmoLabel.posTweener", "WeaponMenuAmmoLabel.colorTweener", "WeaponMenuAmmoLabel.label"};
	/// <summary>
	/// Keys, in the same "Type.field" form, that Wire never fills.
	/// </summary>
	static readonly string[] never = {"CrkMeshBaker.combinedRender"};
	/// <summary>
	/// The current build's roots in creation order. Each build starts a new list, Root appends to
	/// it and Activate walks it.
	/// </summary>
	static List<GameObject> roots;

	public static void Register() {
		// The menu builder is also registered under LevelManager's menu scene name, so loading
		// either name builds the same scene.
		Engine.scenes[MENU] = BuildMenu;
		Engine.scenes[LevelManager.MENU_SCENE] = BuildMenu;
		Engine.scenes[GAME] = BuildGame;
	}

	// ---- building blocks ----

	static GameObject Root(string name) {
		GameObject go = new GameObject(name);
		// Scripts added below this root do not wake while their fields are still being filled.
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static void Activate() {
		// Roots wake in the order they were created.
		foreach (GameObject r in roots) r.SetActive(true);
	}

	static Transform Tr(object o) {
		// Takes a GameObject or any Component; any other object fails the cast.
		return o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
	}

	static GameObject Child(object parent, string name) {
		GameObject go = new GameObject(name);
		// Passing false keeps local values, so positions set afterwards are relative to the
		// parent.
		go.transform.SetParent(Tr(parent), false);
		return go;
	}

	// moves objects (or the elements of arrays of them) below `parent`, keeping their local values
	static void Under(object parent, params object[] objects) {
		foreach (object o in objects) {
			// Arrays are flattened, nested ones too, so a wired array field can be moved in one
			// call.
			if (o is Array) foreach (object e in (Array)o) Under(parent, e);
			else Tr(o).SetParent(Tr(parent), false);
		}
	}

	static GameObject At(object root, string path) {
		// The path must exist below root; otherwise Find returns null and the .gameObject access
		// throws.
		return Tr(root).Find(path).gameObject;
	}

	// a component on a new child `name` (on the object itself when name is null); game scripts get their fields wired
	static T New<T>(object parent, string name, bool wire = false) where T : Component {
		return (T)Add(name == null ? Tr(parent).gameObject : Child(parent, name), typeof(T), wire);
	}

	static T Comp<T>(object parent, string name) where T : Component {
		// Same as New, but always wiring, for scripts whose references should be built as
		// children.
		return New<T>(parent, name, true);
	}

	static Component Add(GameObject go, Type t, bool wire) {
		// Base types that a field may name become concrete ones: UIWidget gives UISprite,
		// UITweener gives TweenUIPanel and Collider gives BoxCollider.
		if (t == typeof(UIWidget)) t = typeof(UISprite);
		if (t == typeof(UITweener)) t = typeof(TweenUIPanel);
		if (t == typeof(Collider)) t = typeof(BoxCollider);
		// A panel tween needs a UIPanel on its object. Asking for a UIPanel returns the one
		// already there instead of adding a second.
		if ((t == typeof(TweenUIPanel) || t == typeof(UIPanel)) && go.GetComponent<UIPanel>() == null) go.AddComponent<UIPanel>();
		if (t == typeof(UIPanel)) return go.GetComponent<UIPanel>();
		// Scripts that handle clicks or drags get a collider, so touches can reach them.
		if (t.GetMethod("OnClick", ALL) != null || t.GetMethod("OnDrag", ALL) != null) Collide(go);
		Component c = go.AddComponent(t);
		UITweener tw = c as UITweener;
		if (tw != null) {
			// Tweens start disabled with a 0.3 s duration, so none plays on wake until code starts
			// it.
			tw.enabled = false;
			tw.duration = 0.3f;
		}
		// Scale tweens grow from half size.
		if (c is TweenScale) ((TweenScale)c).from = new Vector3(0.5f, 0.5f, 1f);
		// Only scripts from the game assembly that are not tweeners get their fields wired, and
		// only when wire is set.
		if (wire && tw == null && t.Assembly == gameCode) Wire(c);
		return c;
	}

	/// <summary>
	/// GameObject and Transform fields take the object itself. Any other type is added as a
	/// component and wired in turn, so wiring recurses down through the fields.
	/// </summary>
	static object Make(Type t, Transform parent, string name) {
		GameObject go = name == null ? parent.gameObject : Child(parent, name);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		return Add(go, t, true);
	}

	// the serialized references of a game script: a child per unset public field of component type (under `under`)
	static void Wire(Component c, object under = null, params string[] skip) {
		// MessageBox passes its Box here, so its widgets are built inside that box instead of
		// beside the script.
		Transform at = under == null ? c.transform : Tr(under);
		UITweener first = null;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
			string key = c.GetType().Name + "." + f.Name;
			// Skipped: fields from other assemblies, HideInInspector fields, names in skip, keys
			// in never, and types that are neither GameObject nor Component.
			if (f.DeclaringType.Assembly != gameCode || f.IsDefined(typeof(HideInInspector), false) || Array.IndexOf(skip, f.Name) >= 0
				|| Array.IndexOf(never, key) >= 0 || !(e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))) continue;
			object v = f.GetValue(c);
			// A field that is already set, by the builder before Wire or by the script's own
			// initializer, is kept as it is.
			if (v == null) {
				// Child names capitalize the field name, so okBtn becomes OkBtn.
				string name = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
				if (t.IsArray) {
					int n;
					sizes.TryGetValue(key, out n);
					Array a = Array.CreateInstance(e, n);
					// Elements are named after the field with its trailing s letters trimmed, plus
					// an index. stars with size 8 gives Star0 to Star7; medalEquips gives
					// MedalEquip0 to MedalEquip4.
					for (int i = 0; i < n; i++) a.SetValue(Make(e, at, name.TrimEnd('s') + i), i);
					v = a;
				} else {
					// Fields listed in onSelf, by bare name or by Type.field key, get their
					// component on the at object instead of on a new child.
					v = Make(t, at, Array.IndexOf(onSelf, f.Name) >= 0 || Array.IndexOf(onSelf, key) >= 0 ? null : name);
				}
				f.SetValue(c, v);
			}
			Array arr = v as Array;
			// first becomes the first field, in GetFields order, that holds a tweener, or an array
			// whose element 0 is one. Later fields do not change it.
			if (first == null) first = (arr != null ? (arr.Length > 0 ? arr.GetValue(0) : null) : v) as UITweener;
		}
		// A script with a FadeEnd method is called when that tweener finishes, unless the tweener
		// already has a receiver.
		if (first != null && first.eventReceiver == null && c.GetType().GetMethod("FadeEnd", ALL) != null) {
			first.eventReceiver = c.gameObject;
			first.callWhenFinished = "FadeEnd";
		}
	}

	static void Collide(GameObject go) {
		// Adds a box collider only when the object has no collider of any kind.
		if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
	}

	// a scene-wired button message
	static GameObject On(object at, object target, string function, bool onPress = false) {
		// Works on an existing object. It gets a collider and a ButtonMessage that calls function
		// on target, on click or, with onPress, on press down.
		GameObject go = Tr(at).gameObject;
		Collide(go);
		ButtonMessage m = go.AddComponent<ButtonMessage>();
		m.target = Tr(target).gameObject;
		m.functionName = function;
		m.onPress = onPress;
		return go;
	}

	static GameObject Btn(object parent, string name, object target, string function) {
		return On(Child(parent, name), target, function);
	}

	// a menu page: its script, its controller on the same object, its `XClick` buttons
	static T Page<T>(object parent, Type controller, params string[] buttons) where T : Component {
		// The page object is named after its type and starts hidden. Button b sends b + "Click" to
		// the page script, so Back calls BackClick.
		T m = New<T>(parent, typeof(T).Name);
		m.gameObject.SetActive(false);
		if (controller != null) m.gameObject.AddComponent(controller);
		foreach (string b in buttons) Btn(m, b, m, b + "Click");
		return m;
	}

	static Mesh Quad() {
		Mesh m = new Mesh();
		// A 2 by 2 quad centred on the origin: two triangles over four corners, UVs that cover the
		// whole texture, and white vertex colours.
		m.vertices = new Vector3[] {new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0)};
		m.uv = new Vector2[] {new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)};
		m.triangles = new int[] {0, 2, 1, 2, 3, 1};
		m.colors = new Color[] {Color.white, Color.white, Color.white, Color.white};
		return m;
	}

	static GameObject Model(object parent, string name) {
		GameObject go = Child(parent, name);
		go.AddComponent<MeshFilter>().sharedMesh = Quad();
		// The additive particle shader makes the quad add its colour to whatever is behind it.
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Particles/Additive"));
		return go;
	}

	static Texture2D Tex(string name, int w, int h) {
		// A blank texture with only a name and a size.
		Texture2D t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	// ---- objects both scenes hold ----

	static void Common(bool inGame) {
		// An AudioManager is built only when none exists yet, and its looping source is set up
		// here.
		if (AudioManager.INSTANCE == null) {
			AudioManager audio = New<AudioManager>(Root("AudioManager"), null);
			audio.audioMgr = audio.gameObject.AddComponent<AudioSource>();
			audio.audioMgr.loop = true;
		}
		// GiftController is built only in the menu scene, and again only when none exists.
		if (!inGame && GiftController.INSTANCE == null) New<GiftController>(Root("GiftController"), null);
		// The payment object is named CNPay, which Program refuses as a send target.
		New<CPaymentUtil>(Root("CNPay"), null);
		New<UILabel>(Root("Toast"), null);

		MessageBox mb = New<MessageBox>(Root("MessageBox"), null);
		// The Box child must exist before Wire, which builds the message box's widgets inside it.
		mb.camObj = Child(mb, "Box");
		Wire(mb, mb.camObj);
		// Buttons are hooked only after Wire, since they are wired fields. Nested scripts such as
		// the weapon change offset were already wired through Make.
		On(mb.okBtn, mb, "OKClick");
		On(mb.closeBtn, mb, "CancelClick");
		On(mb.weaponChangeOffset.sprite1, mb, "Gun1Change");
		On(mb.weaponChangeOffset.sprite2, mb, "Gun2Change");
		// The grenade and blood box labels move under the item offset and keep their local
		// positions.
		Under(mb.itemOffset, mb.grenadeLabel, mb.bloodboxLabel);

		GiftBox gift = New<GiftBox>(Root("GiftBox"), null);
		// Both scenes use this same gift box build; isInGame tells the box which scene it is in.
		gift.isInGame = inGame;
		gift.camObj = Child(gift, "Box");
		Wire(gift, gift.camObj);
		Btn(gift.camObj, "OK", gift, "OnClickOk");
		Btn(gift.camObj, "Cancel", gift, "OnClickCancel");
	}

	// ---- the menu scene ----

	static void BuildMenu() {
		// A new root list for each build, so an earlier scene's roots are not activated again.
		roots = new List<GameObject>();
		Common(false);

		GameObject bg = Root("Background");
		Camera cam = New<Camera>(bg, "Camera");
		New<CCamera>(cam, null).speed = 5f;
		Cloud clouds = New<Cloud>(bg, "Clouds");
		clouds.referCamera = cam;
		clouds.mat = new Material(Shader.Find("Unlit/Transparent"));
		// The four clouds are filled before Wire, which then leaves the array alone.
		clouds.clouds = new GameObject[4];
		for (int i = 0; i < 4; i++) clouds.clouds[i] = Model(clouds, "Cloud" + i);
		Wire(clouds);

		GameObject root = Root("Menu");
		Menu menu = New<Menu>(root, null);
		menu.uiCamera = New<UICamera>(root, "UICamera");
		menu.uiCamera.eventReceiverMask = ~(1 << TUTORIAL_LAYER);
		menu.tutorialCamera = New<UICamera>(root, "TutorialCamera");
		menu.tutorialCamera.eventReceiverMask = 1 << TUTORIAL_LAYER;
		menu.topbar = New<TopBar>(root, "Topbar");
		// The menu top bar gets no grenade or blood box labels; the game's top bar skips cash and
		// gold instead.
		Wire(menu.topbar, null, "grenadeLabel", "bloodboxLabel");
		menu.touchpad = Comp<MenuCommonTouchpad>(root, "Touchpad");

		// mission globe: corners, info, points
		MissionMenu mission = New<MissionMenu>(root, "MissionMenu");
		mission.gameObject.SetActive(false);
		mission.corners = New<MissionMenuCorners>(mission, "Corners");
		// The corner fade is added on the corners object itself, without wiring.
		Add(mission.corners.gameObject, typeof(TweenUIPanel), false);
		for (int i = 0; i < 4; i++) {
			TweenPosition p = New<TweenPosition>(mission.corners, "Corner" + i);
			// Corners go to (-200, 120), (200, 120), (-200, -120) and (200, -120). Only corner 0
			// reports FadeEnd, so the corners script gets one finish message.
			p.to = new Vector3(i % 2 == 0 ? -200 : 200, i < 2 ? 120 : -120, 0);
			if (i == 0) {
				p.eventReceiver = mission.corners.gameObject;
				p.callWhenFinished = "FadeEnd";
			}
		}
		mission.info = New<MissionMenuInfo>(mission, "Info");
		Add(mission.info.gameObject, typeof(TweenScale), false);
		// Info's scale and fade tweens sit on the info object before it is wired, and the fade is
		// the tween that reports FadeEnd.
		TweenUIPanel infoFade = (TweenUIPanel)Add(mission.info.gameObject, typeof(TweenUIPanel), false);
		infoFade.eventReceiver = mission.info.gameObject;
		infoFade.callWhenFinished = "FadeEnd";
		Wire(mission.info);
		// Wiring the mission menu after corners and info are set leaves them alone and builds only
		// its other fields, such as the point controller.
		Wire(mission);
		for (int i = 0; i < mission.points.points.Length; i++) {
			MissionMenuPointNew point = mission.points.points[i];
			point.index = i;
			// Points spread 60 apart over three heights: point 4 sits at (-30, 0) and point 0 at
			// (-270, -80).
			point.transform.localPosition = new Vector3(i * 60 - 270, (i % 3) * 80 - 80, 0);
			On(point, point, "MissionClick");
		}
		menu.missionMenu = mission;

		// first page: menu buttons, accept, settings and their six items, daily task tip, stars, gift box button
		FirstpageMenu first = Page<FirstpageMenu>(root, typeof(FirstpageMenuController), "Shop", "Weapon", "Mercenary", "More", "DailyTask");
		// Only the five page buttons exist at this point, so only they get the button sound.
		foreach (Transform b in first.transform) b.gameObject.AddComponent<ButtonSound>().clipName = "blue_btn";
		first.acceptButton = Btn(first, "Accept", first, "AcceptClick");
		FirstpageSettingsController settings = New<FirstpageSettingsController>(first, "Settings");
		settings.buttonSettingOn = Btn(settings, "SettingOn", settings, "SettingOnClick");
		settings.buttonSettingOff = Btn(settings, "SettingOff", settings, "SettingOffClick");
		// The off button starts hidden, so only the on button shows.
		settings.buttonSettingOff.SetActive(false);
		settings.settingItems = new FirstpageSettingsItem[6];
		for (int i = 0; i < 6; i++) {
			// Six items named after SettingType 0 to 5, stacked downward at -70, -140 and so on to
			// -420.
			FirstpageSettingsItem item = New<FirstpageSettingsItem>(settings, ((SettingType)i).ToString());
			item.settingType = (SettingType)i;
			item.transform.localPosition = new Vector3(0, -70 * (i + 1), 0);
			New<UISprite>(item, "BgSprite");
			New<UISprite>(item, "IconSprite");
			settings.settingItems[i] = item;
		}
		first.settings = settings;
		Wire(first);
		// Comp wires the star list with the size from sizes (8), and every star starts hidden.
		foreach (FirstpageStar star in Comp<FirstpageStars>(first, "Stars").stars) star.gameObject.SetActive(false);
		CrkGiftBoxButton giftButton = New<CrkGiftBoxButton>(first, "GiftBoxButton");
		On(giftButton, giftButton, "OnClickBuy");
		menu.firstpageMenu = first;

		// ready menu: buttons, equip boxes, guns, medals, armor, lightnings
		ReadyMenu ready = Page<ReadyMenu>(root, typeof(ReadyMenuController), "Back", "Shop", "Play", "Grenade", "BloodBox");
		ready.lightnings = new ReadyMenuLightning[2];
		for (int i = 0; i < 2; i++) {
			// Each lightning has its own quad model, and the second one is vertical.
			ReadyMenuLightning l = New<ReadyMenuLightning>(Model(ready, "Lightning" + i), null);
			l.width = 4;
			l.height = 2;
			l.isVertical = i == 1;
			ready.lightnings[i] = l;
		}
		Wire(ready);
		for (int i = 0; i < ready.info.medalEquips.Length; i++) {
			ReadyMenuMedalEquip box = ready.info.medalEquips[i];
			box.boxIndex = i;
			// Five equip boxes, from x -200 to 200 in steps of 100.
			box.transform.localPosition = new Vector3(i * 100 - 200, 120, 0);
			On(box, box, "ItemClick");
			// A box's lock sends its click to the ready menu, not to the box.
			On(box.objLock, ready, "LockClick");
		}
		// gun2 is the second slot; gun1 keeps the default index of 0.
		ready.info.gun2.index = 1;
		On(ready.info.gun1.objButton, ready, "Change1Click");
		On(ready.info.gun2.objButton, ready, "Change2Click");
		On(ready.info.gun2.objLock, ready, "GunLockClick");
		for (int i = 0; i < ready.medals.medals.Length; i++) {
			ReadyMenuMedal medal = ready.medals.medals[i];
			medal.index = i;
			// Eight medals, from x -315 to 315 in steps of 90; each gets both a click and a
			// press-down message.
			medal.transform.localPosition = new Vector3(i * 90 - 315, -160, 0);
			On(medal, medal, "ItemClick");
			On(medal, medal, "ItemDown", true);
		}
		On(ready.armor.repairButton, ready.armor, "RepairClick");
		On(ready.armor.upgradeButton, ready.armor, "UpgradeClick");
		menu.readyMenu = ready;

		// shop: tabs, arrows, item pages (items 0..13 ShopMenuItem, bank 14..21 ShopMenuBankItem), info panels per tab
		ShopMenu shop = Page<ShopMenu>(root, typeof(ShopMenuController), "Back", "Gift");
		Wire(shop);
		for (int i = 0; i < 22; i++) {
			// Items 0 to 7 go on item pages, 8 to 13 on package pages and 14 to 21 on bank pages,
			// four per page. Item 13 has start 8, so it goes to packageControllers[1] at x (5 % 4)
			// * 220 - 330 = -110.
			int start = i < 8 ? 0 : i < 14 ? 8 : 14;
			ShopMenuItemController page = (i < 8 ? shop.itemControllers : i < 14 ? shop.packageControllers : shop.bankControllers)[(i - start) / 4];
			string name = ((ShopItemType)i).ToString();
			ShopMenuItemAbs item = i < 14 ? (ShopMenuItemAbs)Comp<ShopMenuItem>(page, name) : Comp<ShopMenuBankItem>(page, name);
			item.type = (ShopItemType)i;
			item.transform.localPosition = new Vector3((i - start) % 4 * 220 - 330, 0, 0);
			if (i >= 14) {
				((ShopMenuBankItem)item).labelGold.text = (i < 18 ? "C" : "G") + new int[] {50000, 150000, 350000, 600000, 100, 300, 700, 1200}[i - 14];
				((ShopMenuBankItem)item).labelMoney.text = new int[] {6, 15, 30, 45}[(i - 14) % 4] + "元";
			}
			page.gameObject.SetActive(false);
		}
		ShopMenuInfo info = shop.info;
		string[] tabs = {"Items", "Packages", "Bank"};
		// The three info panels are renamed after the tabs, and then each tab's widgets move under
		// its panel.
		for (int i = 0; i < 3; i++) info.panelTweeners[i].name = tabs[i];
		for (int i = 0; i < info.medals.Length; i++) info.medals[i].index = i;
		Under(info.panelTweeners[0], info.medals);
		Under(info.panelTweeners[0], info.medalIntro);
		Under(info.panelTweeners[1], info.grenadeNum, info.bloodboxNum);
		Under(info.panelTweeners[2], info.moneyIntro);
		// The info panel's buy button sends to the shop script, not to the info script.
		On(info.buyButton, shop, "BuyClick");
		menu.shopMenu = shop;

		MercenaryMenu mercenary = Page<MercenaryMenu>(root, typeof(MercenaryMenuController), "Back");
		Wire(mercenary);
		On(mercenary.buyButton, mercenary, "BuyClick");
		menu.mercenaryMenu = mercenary;

		// weapon shop: the 14 guns in a scrolled list, info with bars and buttons, the 3D preview and its touchpad
		WeaponMenu weapon = Page<WeaponMenu>(root, typeof(WeaponMenuController));
		weapon.weapons = New<WeaponMenuWeapons>(weapon, "Weapons");
		WeaponMenuScroller scroller = New<WeaponMenuScroller>(weapon.weapons, "Scroller");
		// With a null name, New puts a UIPanel on the scroller's own object, and Add returns that
		// panel.
		scroller.panel = New<UIPanel>(scroller, null);
		scroller.leftArrow = Comp<ShopMenuArrow>(weapon.weapons, "LeftArrow");
		scroller.rightArrow = Comp<ShopMenuArrow>(weapon.weapons, "RightArrow");
		weapon.weaponScroller = scroller;
		// Wired after the scroller is assigned, so only the fields that are still empty become
		// children.
		Wire(weapon.weapons);
		for (int i = 0; i < 14; i++) {
			WeaponMenuItem gun = Comp<WeaponMenuItem>(scroller, ((GunType)i).ToString());
			gun.uiIndex = i;
			gun.gunType = (GunType)i;
			// Guns are placed 190 apart from x 0, so gun 13 sits at 2470.
			gun.transform.localPosition = new Vector3(i * 190, 0, 0);
		}
		weapon.weaponShow = New<WeaponMenuShow>(weapon, "WeaponShow");
		GameObject weaponCamera = Child(weapon.weaponShow, "WeaponCamera");
		// The preview camera stands 300 units back, and the gun parent hangs under it.
		weaponCamera.transform.localPosition = new Vector3(0, 0, -300);
		weaponCamera.AddComponent<Camera>();
		New<WeaponCameraAutoPosition>(weaponCamera, null);
		weapon.weaponShow.gunParentTrans = Child(weaponCamera, "GunParent").transform;
		Wire(weapon.weaponShow);
		// Show and weapons are set before the menu is wired, so Wire fills only its other fields,
		// such as info and buttons.
		Wire(weapon);
		On(weapon.info.buyButton, weapon, "BuyClick");
		Btn(weapon.buttons.mainObj, "Back", weapon, "BackClick");
		foreach (WeaponMenuAmmoLabel ammo in weapon.info.ammoEffect.ammoLabels) {
			// Each ammo label rises to (0, 60), reports AnimEnd to itself, fades its colour to
			// clear and starts hidden. Both tweeners sit on the label's own object.
			ammo.posTweener.to = new Vector3(0, 60, 0);
			ammo.posTweener.eventReceiver = ammo.gameObject;
			ammo.posTweener.callWhenFinished = "AnimEnd";
			ammo.colorTweener.to = new Color(1, 1, 1, 0);
			ammo.gameObject.SetActive(false);
		}
		menu.weaponMenu = weapon;

		MoreMenu more = Page<MoreMenu>(root, typeof(MoreMenuController), "Back");
		// Achieve and profile live under the content tween. The profile starts 400 units to the
		// left, and both start hidden.
		more.posTweener = New<TweenPosition>(more, "Content");
		more.achi = Comp<MoreMenuAchieve>(more.posTweener, "Achieve");
		more.prof = Comp<MoreMenuProfile>(more.posTweener, "Profile");
		more.prof.transform.localPosition = new Vector3(-400, 0, 0);
		more.achi.gameObject.SetActive(false);
		more.prof.gameObject.SetActive(false);
		Wire(more);
		menu.moreMenu = more;

		DailyTaskMenu task = Page<DailyTaskMenu>(root, typeof(DailyTaskMenuController), "Back");
		Wire(task);
		menu.dailytaskMenu = task;

		DailyBonusMenu bonus = Page<DailyBonusMenu>(root, typeof(DailyBonusController), "OK");
		Wire(bonus);
		// One reward text per day; rewards must have at least as many entries as the five items
		// set in sizes.
		string[] rewards = {"1000C", "2000C", "5G", "2000C+5G", "?"};
		for (int i = 0; i < bonus.items.Length; i++) {
			bonus.items[i].dayLabel.text = "Day " + (i + 1);
			bonus.items[i].getLabel.text = rewards[i];
		}
		menu.dailyBonusMenu = bonus;

		menu.firstPurchaseMenu = Page<FirstPurchaseMenu>(root, null, "OK", "Cancel");
		Wire(menu.firstPurchaseMenu);
		// The menu script is wired last, after every page it refers to is set.
		Wire(menu);

		// tutorial steps (on their own layer, so the tutorial camera takes them while the menu is locked) and help hints
		TutorialController tutorial = New<TutorialController>(Root("Tutorial"), null);
		// Triples of step name, path below the Menu root and next delay, six steps in all. The
		// paths follow the names Wire gave, so the points field becomes Points/Point0.
		object[] steps = {"Weapon", "FirstpageMenu/Weapon", 2f, "Buy", "WeaponMenu/Info/BuyButton", -1f,
			"Back", "WeaponMenu/Buttons/MainObj/Back", 2f, "Mission", "MissionMenu/Points/Point0", 1.5f,
			"Accept", "FirstpageMenu/Accept", 2f, "Play", "ReadyMenu/Play", -1f};
		tutorial.items = new HelpItem[steps.Length / 3];
		for (int i = 0; i < tutorial.items.Length; i++) {
			HelpItem step = Hint(tutorial, (string)steps[3 * i], At(root, (string)steps[3 * i + 1]));
			step.nextDelay = (float)steps[3 * i + 2];
			// On the tutorial layer, so only the tutorial camera's mask lets their touches
			// through.
			step.gameObject.layer = TUTORIAL_LAYER;
			tutorial.items[i] = step;
		}
		GameObject help = Root("Help");
		// FPRANDOM has no target, and the weapon buy and upgrade hints share the buy button.
		Hint(help, "FPRANDOM", null).helpType = HelpType.FPRANDOM;
		Hint(help, "FPMissionAccept", first.acceptButton).helpType = HelpType.FPMissionAccept;
		Hint(help, "WeaponInfo", weapon.info.infoButton.gameObject).helpType = HelpType.WeaponInfo;
		Hint(help, "WeaponBuy", weapon.info.buyButton.gameObject).helpType = HelpType.WeaponBuy;
		Hint(help, "WeaponUpgrade", weapon.info.buyButton.gameObject).helpType = HelpType.WeaponUpgrade;
		Hint(help, "WeaponAmmo", weapon.info.ammoButton.gameObject).helpType = HelpType.WeaponAmmo;
		Hint(help, "WeaponEquip", weapon.info.equipButton.gameObject).helpType = HelpType.WeaponEquip;
		Hint(help, "WeaponBack", At(root, "WeaponMenu/Buttons/MainObj/Back")).helpType = HelpType.WeaponBack;

		FreshRewardMessageBox fresh = Comp<FreshRewardMessageBox>(Root("FreshRewardMessageBox"), null);
		Btn(fresh, "OK", fresh, "OKClick");
		Btn(fresh, "Cancel", fresh, "CancelClick");

		// QualityControl gets the clouds as the object it hides.
		New<QualityControl>(Root("QualityControl"), null).hideObject = clouds.gameObject;
		GameObject receiver = Root("AndroidMessageReceiver");
		New<AndroidMessageReceiver>(receiver, null);
		// Both receivers share one root object.
		New<DailyTaskReceiver>(receiver, null);

		GameAdShow ad = New<GameAdShow>(Root("Ads"), "GameAdShow");
		ad.closeNormal = Tex("close_normal", 64, 64);
		ad.closePress = Tex("close_press", 64, 64);
		ad.downLoadNormal = Tex("download_normal", 256, 80);
		ad.downLoadPress = Tex("download_press", 256, 80);
		// AdBoot goes on the Ads root beside the show object and shows it once the settings and
		// the ads have loaded.
		New<AdBoot>(ad.transform.parent, null).show = ad;
		// Nothing wakes until here, after the whole scene is built and wired.
		Activate();
	}

	static HelpItem Hint(object parent, string name, GameObject target) {
		HelpItem item = New<HelpItem>(parent, name);
		item.target = target;
		// A label on the hint's own object reads "tap: " followed by its name.
		New<UILabel>(item, null).text = "tap: " + name;
		return item;
	}

	// ---- the game scene ----

	static void BuildGame() {
		roots = new List<GameObject>();
		// Common with inGame set builds no GiftController and tells the gift box it is in game.
		Common(true);
		GameObject root = Root("InGameRoot");
		InGameRoot game = New<InGameRoot>(root, null);
		// HostGame shares the InGameRoot object, so "send InGameRoot METHOD" reaches its methods.
		HostGame host = New<HostGame>(root, null);

		InGameUI ui = game.inGameUI = New<InGameUI>(root, "InGameUI");
		LevelManager level = game.levelManager = New<LevelManager>(root, "LevelManager");
		ui.topbar = New<TopBar>(ui, "Topbar");
		Wire(ui.topbar, null, "cashLabel", "goldLabel");
		// Pause and the two pack buttons send to the level manager, not to the top bar.
		Btn(ui.topbar, "Pause", level, "PauseClick");
		Btn(ui.topbar, "GrenadePack", level, "PayGrenadePack");
		Btn(ui.topbar, "BloodPack", level, "PayBloodPack");
		host.progress = Comp<CProgress>(ui.topbar, "Progress");
		// The bar sprites are scaled to 200 by 12 and 197 by 8, so the fill sits just inside the
		// frame.
		host.progress.spritebg.transform.localScale = new Vector3(200, 12, 1);
		host.progress.spritefg.transform.localScale = new Vector3(197, 8, 1);
		host.toggle = Comp<CTogleSprite>(ui.topbar, "Toggle");
		ui.pauseMenu = New<PauseMenu>(ui, "PauseMenu");
		Btn(ui.pauseMenu, "Resume", ui.pauseMenu, "ResumeClick");
		Btn(ui.pauseMenu, "Exit", ui.pauseMenu, "ExitClick");
		ui.successFail = Comp<SuccessFailControll>(ui, "SuccessFail");
		Btn(ui.successFail.failObj, "Revive", ui.successFail, "PayRevive");
		Btn(ui.successFail.failObj, "Quit", ui.successFail, "QuitClick");
		// The fail screen, with its revive and quit buttons, starts hidden.
		ui.successFail.failObj.SetActive(false);
		InGameBuyGrenadeBlood buy = ui.inGameBuyGrenadeBlood = New<InGameBuyGrenadeBlood>(ui, "BuyPanel");
		buy.controller = New<ShopMenuItemController>(buy, "Items");
		buy.controller.gameObject.SetActive(false);
		// Six buy buttons named after ShopItemType 8 to 13, with indices 0 to 5.
		for (int i = 0; i < 6; i++) New<InGameBuyGrenadeBloodClick>(buy.controller, ((ShopItemType)(i + 8)).ToString()).index = i;
		Btn(buy, "Close", buy, "Hide");
		// Set before Wire so it stays as it is; this panel tween sits on the buy panel itself.
		buy.contentTweeners = new UITweener[] {New<TweenUIPanel>(buy, null)};
		Wire(buy);
		Wire(ui);
		ui.UICoverObject.SetActive(false);
		// The object behind the wired uiCamera also gets a UICamera.
		ui.uiCamera.gameObject.AddComponent<UICamera>();

		CommonPanelManager panel = New<CommonPanelManager>(root, "CommonPanel");
		panel.loadingAnimationAndBg = Child(panel, "Loading");
		panel.iconControlers = New<IconControlers>(panel.loadingAnimationAndBg, "Icon");
		panel.mapBg = Child(panel, "MapBg");
		panel.left = New<Sprite>(panel.mapBg, "Left");
		panel.right = New<Sprite>(panel.mapBg, "Right");
		panel.mapBgIconControllers = New<IconControlers>(panel.mapBg, "Icon");
		panel.button = Btn(panel, "Next", panel, "OnClickNext");
		// buttonCollider is the collider that Btn added to the Next button.
		panel.buttonCollider = panel.button.GetComponent<Collider>();
		panel.skipbutton = Btn(panel, "Skip", panel, "OnClickSkip");
		Wire(panel);
		// The panel starts hidden, after Wire has filled its other fields.
		panel.gameObject.SetActive(false);
		game.loadingTalkManager = New<LoadingTalkManager>(root, "LoadingTalkManager");
		game.loadingTalkManager.panel = panel;

		EndMessageBox end = host.end = New<EndMessageBox>(root, "EndMessageBox");
		// The end box serves as both the message box's camera object and InGameRoot's end menu
		// object, and its fields are wired inside it.
		end.cameraObj = game.endMenuObj = Child(end, "Box");
		Wire(end, end.cameraObj);
		On(end.okBtn, end, "OKClick");
		On(end.closeBtn, end, "CancelClick");
		Under(end.rewardOffset, end.goldLabel, end.cashLabel);
		Under(end.extraObj, end.extraSprites, end.extraLabel);
		Under(end.Tipsnode, end.additionTip, end.weaponTip, end.mercenaryTip);
		Under(end.additionTip, end.additionIcons, end.additionLabel);
		Under(end.weaponTip, end.spriteWeapon, end.weaponLabel);
		Under(end.mercenaryTip, end.mercenarys, end.mercenaryLabel);
		// All tip icons, the three tips and the box itself start hidden.
		foreach (GameObject icon in end.additionIcons) icon.SetActive(false);
		foreach (GameObject icon in end.mercenarys) icon.SetActive(false);
		end.additionTip.SetActive(false);
		end.weaponTip.SetActive(false);
		end.mercenaryTip.SetActive(false);
		end.cameraObj.SetActive(false);

		GameStartAlert alert = host.alert = New<GameStartAlert>(root, "GameStartAlert");
		alert.scale = new TweenScale[3];
		for (int i = 0; i < 3; i++) {
			// The labels read 3, 2 and 1. Each scales from 3 to 1 in 0.9 s after a delay of i
			// seconds, so "1" starts at 2 s. Unlike the tweens Add makes, these start enabled.
			UILabel number = New<UILabel>(alert, (3 - i).ToString());
			number.text = number.name;
			TweenScale count = alert.scale[i] = New<TweenScale>(number, null);
			count.from = new Vector3(3, 3, 1);
			count.to = Vector3.one;
			count.delay = i;
			count.duration = 0.9f;
			count.enabled = true;
		}
		alert.gameObject.SetActive(false);

		ComboEffect combo = host.combo = New<ComboEffect>(root, "ComboEffect");
		combo.bg = New<UISprite>(combo, "Bg");
		// The combo text sits inside its own TextScale child.
		combo.text = New<UILabel>(Child(combo, "TextScale"), "Text");
		combo.bg.gameObject.SetActive(false);
		combo.text.gameObject.SetActive(false);
		for (int i = 0; i < 5; i++) {
			UILabel reward = New<UILabel>(combo, "Reward" + i);
			// Five reward labels, each with a bullet particle, start hidden.
			New<CBuyBulletParticle>(reward, null);
			reward.gameObject.SetActive(false);
		}

		host.slider = Child(root, "TimeSlider");
		// The time slider carries CGameTime and starts hidden; HostGame.TimeSlider toggles it.
		New<CGameTime>(host.slider, null);
		host.slider.SetActive(false);
		// InGameRoot is wired last, so only its fields that are still unset become children.
		Wire(game);
		Activate();
	}
}
