/*
 * Plans and activates stage loads for the in-game scene. The constructor picks the first stage
 * from the chapter in the selected mission. StartNextLoadTaskAddItem builds the next ControllTask
 * from that stage's enemy, map, gun-addition and equipped-gun bundles. ReleaseCurrentResources
 * then hands those items to the manager's release-except call, and StartNextLoadTask starts
 * loading. Once loading ends, ActiveCurrent makes the task current, applies its map to the
 * background and loading panel, and creates the gun once. Stages cycle through the seven entries
 * of stageMaps.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControllTask {
	public int stage;
	public MapType mapType;
	public List<BundleItem> items = new List<BundleItem>();

	public bool isLoad {
		// This asks the manager whether loading as a whole has finished; it takes no argument
		// naming this task's items.
		get { return CBundleResourcesManager.INSTANCE.IsLoaded(); }
	}
}

public class GameMockData {

	/// <summary>
	/// Maps a stage index to its map. stageEnemies is indexed by the same ControllTask.stage, so
	/// the two tables must keep the same length and order.
	/// </summary>
	static readonly MapType[] stageMaps = new MapType[] {
		MapType.Road, MapType.Room, MapType.Mine, MapType.Ruin, MapType.Halo, MapType.Host, MapType.Omega
	};
	static readonly EnemyType[][] stageEnemies = new EnemyType[][] {
		new EnemyType[] {EnemyType.Husk1, EnemyType.Locust},
		new EnemyType[] {EnemyType.Husk1, EnemyType.Husk2, EnemyType.Burster},
		new EnemyType[] {EnemyType.Husk2, EnemyType.Wraith, EnemyType.Thumper},
		new EnemyType[] {EnemyType.Husk3, EnemyType.Hellion, EnemyType.Goliath},
		new EnemyType[] {EnemyType.HuskPrime, EnemyType.Locust, EnemyType.Meredith},
		new EnemyType[] {EnemyType.Husk3, EnemyType.Wraith, EnemyType.Acolyte},
		new EnemyType[] {EnemyType.HuskPrime, EnemyType.Goliath, EnemyType.Meredith, EnemyType.Acolyte}
	};

	public ControllTask currentControllTask;
	public ControllTask nextControllTask;
	GameObject gun;
	int firstStage;

	public GameMockData() {
		StageData data = StageDataManager.selectData;
		int chapter;
		// The part of missionIndex before the first dash is read as the chapter, so "3-2" gives
		// chapter 3. If any link is null or the text does not parse, firstStage stays 0.
		if (data != null && data.wordItem != null && data.wordItem.missionIndex != null
			&& int.TryParse(data.wordItem.missionIndex.Split('-')[0], out chapter)) {
			// Chapter 0 or below maps to stage 0, and high chapters wrap: chapter 9 gives (9 - 1)
			// % 7 = 1.
			firstStage = Mathf.Max(chapter - 1, 0) % stageMaps.Length;
		}
	}

	static int EquipedGun() {
		// The primary slot wins when it holds a gun. Otherwise the secondary slot is used, and a
		// negative result means no gun is equipped.
		return Profile.primitive_weapon >= 0 ? Profile.primitive_weapon : Profile.secondary_weapon;
	}

	public void StartNextLoadTaskAddItem() {
		CBundleResourcesManager manager = CBundleResourcesManager.INSTANCE;
		ControllTask task = new ControllTask();
		// The first task uses firstStage. Each later task advances one stage and wraps back to 0
		// after the last map.
		task.stage = currentControllTask == null ? firstStage : (currentControllTask.stage + 1) % stageMaps.Length;
		task.mapType = stageMaps[task.stage];
		EnemyType[] enemies = stageEnemies[task.stage];
		for (int i = 0; i < enemies.Length; i++) {
			task.items.Add(manager.loadEnemyResources(enemies[i]));
		}
		task.items.Add(manager.AddTask(BgSettor.GetBundle(task.mapType)));
		task.items.Add(manager.AddTask(manager.loadGunAdditionTex));
		if (EquipedGun() >= 0) {
			task.items.Add(manager.AddTask(manager.LoadGunResources((GunType)EquipedGun())));
		}
		nextControllTask = task;
	}

	public void ReleaseCurrentResources() {
		CBundleResourcesManager.INSTANCE.StartReleaseExcept(nextControllTask.items);
	}

	public void StartNextLoadTask() {
		CBundleResourcesManager.INSTANCE.StartLoad();
	}

	public void ActiveCurrent() {
		currentControllTask = nextControllTask;
		InGameRoot root = SingletonMonoBehaviour<InGameRoot>.instance;
		root.bgSettor.SetMap(currentControllTask.mapType);
		root.loadingTalkManager.panel.SetBg(currentControllTask.mapType);
		InGameRoot.state = InGameState.Game;
		root.inGameUI.topbar.SetBloodGrenadeInfo();
		// The gun is created only on the first activation that finds an equipped gun. It is then
		// kept across later stages and parented to the scene root.
		if (gun == null && EquipedGun() >= 0) {
			gun = CreateGun(EquipedGun());
			gun.transform.parent = root.transform;
		}
	}

	static GameObject CreateGun(int gunIndex) {
		CBundleResourcesManager manager = CBundleResourcesManager.INSTANCE;
		Texture2D flash = manager.GetValue<Texture2D>("GunFlash_Tex");
		// Gun indices below 7 take the dark BRDF texture and the rest take the light one. The
		// GunFlash_Tex texture is passed as both the third and the sixth texture argument.
		return CBundleResourcesManager.CreateGunFromBundle(manager.LoadGunResources((GunType)gunIndex).name,
			manager.GetValue<Texture2D>(gunIndex < 7 ? "BRDF_dark_Tex" : "BRDF_light_Tex"),
			manager.GetValue<Texture2D>("HumanHand_Tex"),
			flash,
			manager.GetValue<Texture2D>("GunFlash_Tex1"),
			manager.GetValue<Texture2D>("GunSmoke_Tex"),
			flash);
	}
}
