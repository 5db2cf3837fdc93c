/*
 * Exercises CBundleResourcesManager, the weapon preview loader, AssetBundleLoader and AudioManager
 * against the test engine. The manager is a process-wide singleton, so each manager test starts
 * from Fresh. It queues BundleItem tasks with AddTask, runs StartLoad plus one Engine.Step to
 * finish loading, reads objects by name from allLoadedObject and releases them by reference count.
 * Destroyed Unity objects are checked with ==, which reports null once the engine has processed
 * the destroy. The audio tests build an AudioManager by hand and read played and stopped clips
 * from Engine.log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Asset bundles, resources and audio.
public class ResourceTests {
	// the manager is a singleton: load whatever another test queued, then drop everything
	static CBundleResourcesManager Fresh() {
		TestGame.Reset();
		CBundleResourcesManager m = CBundleResourcesManager.INSTANCE;
		m.StartLoad();
		Engine.Step();
		m.DoReleaseAll();
		// Clearing the log after the release keeps messages from the leftover load out of this
		// test's own log checks.
		Engine.log.Clear();
		return m;
	}

	/// <summary>
	/// One Step is enough for StartLoad to complete the queued bundles.
	/// </summary>
	static void Load(CBundleResourcesManager m) {
		m.StartLoad();
		Engine.Step();
		Assert.True(m.IsLoaded());
	}

	[Fact]
	public void BundlesLoadFromJarUrlsAndReleaseByReferenceCount() {
		CBundleResourcesManager m = Fresh();
		// a is queued once and counted once. loadBurster, queued between two StartLoad calls, is
		// not part of the running load: the second StartLoad only logs an error, and the first
		// pass loads husk1 and space_road alone.
		BundleItem a = m.loadEnemyResources(EnemyType.Husk1), b = m.AddTask(m.loadSpaceRoad);
		m.AddTask(a);
		Assert.Equal(1, a.semaphore);
		m.StartLoad();
		m.AddTask(m.loadBurster);
		m.StartLoad();
		Assert.True(TestGame.Logged("Error: All ready loaded"));
		Assert.False(m.IsLoaded());
		Engine.Step();
		Assert.True(m.IsLoaded());
		// Local bundles are read through a jar:file URL.
		Assert.StartsWith("jar:file://", b.path);
		Assert.Equal(new[] { "husk1_0", "space_road0", "space_road1" }, m.allLoadedObject.Keys.OrderBy(k => k));
		Texture2D t = m.GetValue<Texture2D>("space_road1");
		Assert.Equal("space_road1", t.name);
		Assert.Same(b, m.stringBundles["space_road1"]);
		// This load picks up burster.
		Load(m);
		// Two more AddTask calls on the loaded a leave its count at 2.
		m.AddTask(a);
		m.AddTask(a);
		Assert.Equal(2, a.semaphore);
		// StartReleaseExcept drops space_road's names from both dictionaries at once, but its
		// texture is destroyed only on the next Step.
		m.StartReleaseExcept(new List<BundleItem> { a, m.loadBurster });
		string[] kept = { "burster_0", "burster_1", "husk1_0" };
		Assert.Equal(kept, m.allLoadedObject.Keys.OrderBy(k => k));
		Assert.Equal(kept, m.stringBundles.Keys.OrderBy(k => k));
		Engine.Step();
		Assert.True(t == null);
		// Releasing a, which is still counted, only lowers its count to 1 and keeps its objects; b
		// was already released.
		m.StartRelease(new List<BundleItem> { a, b });
		Assert.Equal(1, a.semaphore);
		Assert.Equal(kept, m.allLoadedObject.Keys.OrderBy(k => k));
		m.AddTask(a);
		// DoReleaseAll ignores counts and empties both the loaded list and the object table.
		m.DoReleaseAll();
		Assert.Empty(m.loadedList);
		Assert.Empty(m.allLoadedObject);
		TestGame.NoExceptions();
	}

	[Fact]
	public void EnemyAndGunTypesMapToTheirBundles() {
		CBundleResourcesManager m = Fresh();
		ZombieNameTypeCollection z = ZombieNameTypeCollection.INSTANCE;
		// For every enemy type but NONE, the bundle name round-trips through
		// ZombieNameTypeCollection, and the bundle's first content is the name plus _0.
		foreach(EnemyType e in Enum.GetValues(typeof(EnemyType)).Cast<EnemyType>().Where(e => e != EnemyType.NONE)) {
			BundleItem b = m.loadEnemyResources(e);
			Assert.Equal(z.FindString(e), b.name);
			Assert.Equal(e, z.FindType(b.name));
			Assert.Equal(b.name + "_0", b.allContains[0]);
		}
		foreach(GunType g in Enum.GetValues(typeof(GunType))) {
			// Each gun bundle holds the gun's name and that name with Gun appended.
			Assert.Equal(new[] { g.ToString(), g + "Gun" }, m.AddTask(m.LoadGunResources(g)).allContains);
		}
		// An unknown gun value falls back to the EvoCyclone bundle. NONE gets no bundle and maps
		// to an empty name, and an unknown name maps back to NONE with an error logged.
		Assert.Same(m.loadEvoCyclone, m.LoadGunResources((GunType)99));
		Assert.Null(m.loadEnemyResources(EnemyType.NONE));
		Assert.Equal(EnemyType.NONE, z.FindType("zombie"));
		Assert.Equal("", z.FindString(EnemyType.NONE));
		Assert.True(TestGame.Logged("Error: faild zombie"));
		Assert.Equal(26, m.toLoadList.Count);
		Load(m);
		// Every name of every loaded bundle resolves to a live object.
		Assert.All(m.loadedList.SelectMany(b => b.allContains), n => Assert.True(m.allLoadedObject[n] != null, n));
		m.DoReleaseAll();
	}

	[Fact]
	public void GunIsBuiltFromItsBundle() {
		CBundleResourcesManager m = Fresh();
		m.AddTask(m.LoadGunResources(GunType.TalosInferno));
		m.AddTask(m.LoadGunResources(GunType.EvoCyclone));
		m.AddTask(m.loadGunAdditionTex);
		Load(m);
		Texture2D brdf = m.GetValue<Texture2D>("BRDF_light_Tex"), hand = m.GetValue<Texture2D>("HumanHand_Tex"),
			flash = m.GetValue<Texture2D>("GunFlash_Tex"), fire = m.GetValue<Texture2D>("GunFlash_Tex1"), smoke = m.GetValue<Texture2D>("GunSmoke_Tex");
		// CreateGunFromBundle puts the given textures on the gun's materials: hand on the left
		// hand, BRDF on the weapon and smoke on the smoke node. The TalosInferno gun gets two
		// inferno particles using the fire texture, while EvoCyclone gets none.
		GameObject gun = CBundleResourcesManager.CreateGunFromBundle("TalosInferno", brdf, hand, flash, fire, smoke, flash);
		Assert.Equal("TalosInferno", gun.GetComponent<UniqueKey>().key);
		Assert.Equal(0.4f, gun.GetComponent<GunJump>().minAngle);
		Assert.Equal(1f, gun.GetComponent<GunJump>().maxAngle);
		Assert.Same(hand, gun.transform.Find("gun/handleft").renderer.sharedMaterial.mainTexture);
		Assert.Same(brdf, gun.transform.Find("gun/weapon").renderer.sharedMaterial.GetTexture("_BRDFTex"));
		Assert.Same(smoke, gun.transform.Find("gun/weapon/gunSmoke").renderer.sharedMaterial.mainTexture);
		Assert.NotNull(gun.transform.Find("gun/weapon/gunSmoke").GetComponent<GunSmoke>());
		Assert.NotNull(gun.transform.Find("gun/weapon/gunFireNode").GetComponent<GunFire>());
		GunController c = gun.transform.GetChild(0).GetComponent<GunController>();
		Assert.Equal("gunfireparticle", c.gunFireParticle.name);
		Assert.Equal(0f, c.gunFireParticle.emissionRate);
		Assert.Equal(2, c.infernoParticles.Length);
		Assert.Same(fire, c.infernoParticles[0].renderer.sharedMaterial.mainTexture);
		GameObject evo = CBundleResourcesManager.CreateGunFromBundle("EvoCyclone", brdf, hand, flash, fire, smoke, flash);
		Assert.Null(evo.transform.GetChild(0).GetComponent<GunController>().infernoParticles);
		TestGame.NoExceptions();
		m.DoReleaseAll();
	}

	[Fact]
	public void WeaponPreviewBundleIsSharedByCount() {
		TestGame.Reset();
		Transform parent = new GameObject("Preview").transform;
		// Both loaders take preview 7 and share one stored bundle, TalosSprite.
		WeaponMenuLoader first = WeaponMenuLoader.GetLoader(7, parent), second = WeaponMenuLoader.GetLoader(7, parent);
		first.loadEndDelegate = l => l.StartInstantiate();
		first.Load();
		// 0.6 s lets the load finish, and the end delegate then instantiates the preview under
		// parent on the weapon layer.
		Engine.Run(0.6f);
		Assert.Equal("TalosSpriteGun", first.weaponInstance.name);
		Assert.Same(parent, first.weaponInstance.transform.parent);
		Assert.Equal(WeaponMenuLoader.WeaponLayer, first.weaponInstance.transform.Find("weapon").gameObject.layer);
		AssetBundle bundle = AssetBundleStorer.Get("TalosSprite");
		second.Load();
		// Destroying the first loader removes its instance but keeps the bundle for the second;
		// destroying the second unloads it.
		UnityEngine.Object.Destroy(first.gameObject);
		Engine.Step();
		Assert.True(first.weaponInstance == null);
		Assert.Same(bundle, AssetBundleStorer.Get("TalosSprite"));
		UnityEngine.Object.Destroy(second.gameObject);
		Engine.Step();
		Assert.Null(AssetBundleStorer.Get("TalosSprite"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void MissingBundleReportsAndFinishes() {
		CBundleResourcesManager m = Fresh();
		BundleItem missing = new BundleItem(CBundleType.Texture2D, CBundleResourcesManager.LocalURL, "nosuch", new[] { "nosuch_0" });
		m.AddTask(missing);
		Load(m);
		Assert.True(TestGame.Logged("Error: Bundle nosuch load error: Couldn't open file"));
		Assert.Null(m.GetValue<Texture2D>("nosuch_0"));
		Assert.True(TestGame.Logged("Error: Failed nosuch_0"));
		// The failed item is taken out of the singleton so later tests do not inherit it.
		m.loadedList.Remove(missing);
		m.stringBundles.Clear();
		// The standalone loader reports the same missing bundle through loadFailed.
		AssetBundleLoader loader = AssetBundleLoader.GetLoader("nosuch");
		bool failed = false;
		loader.loadFailed = l => failed = true;
		loader.Load();
		Engine.Run(0.6f);
		Assert.True(failed);
		Assert.True(TestGame.Logged("AssetBundle nosuch Load Error"));
	}

	static AudioManager Audio() {
		// Components are added while the object is inactive so AudioManager's Awake runs only on
		// SetActive(true), after audioMgr is set.
		GameObject go = new GameObject("AudioManager");
		go.SetActive(false);
		AudioSource music = go.AddComponent<AudioSource>();
		music.loop = true;
		AudioManager a = go.AddComponent<AudioManager>();
		a.audioMgr = music;
		go.SetActive(true);
		return a;
	}

	[Fact]
	public void AudioPlaysMusicSoundsDelaysAndButtons() {
		TestGame.Reset();
		AudioManager a = Audio();
		a.PlayBG("firstpage");
		// A second PlayBG of the track already playing starts nothing new.
		a.PlayBG("firstpage");
		Assert.Single(Engine.log, "sound: firstpage");
		AudioSource s = a.Play("select");
		Assert.Contains("sound: select", Engine.log);
		a.PlayDelay("money", 1f);
		Engine.Run(0.9f);
		// The one-shot source for select has been destroyed within 0.9 s, and the money clip
		// delayed by one second plays between 0.9 s and 1.1 s.
		Assert.True(s == null);
		Assert.DoesNotContain("sound: money", Engine.log);
		Engine.Run(0.2f);
		Assert.Contains("sound: money", Engine.log);
		new GameObject("Camera").AddComponent<UICamera>();
		GameObject button = new GameObject("Button");
		button.AddComponent<ButtonSound>().clipName = "blue_btn";
		// A UICamera must exist for UICamera.Click to reach the button's ButtonSound.
		Assert.True(UICamera.Click(button));
		Assert.Contains("sound: blue_btn", Engine.log);
		a.StopBG();
		Assert.Equal("stop: firstpage", Engine.log.Last());
		TestGame.NoExceptions();
	}

	[Fact]
	public void AudioFollowsSettingsAndMissingClips() {
		TestGame.Reset();
		AudioManager a = Audio();
		Profile.soundEnable = false;
		Profile.musicEnable = false;
		Assert.Null(a.Play("select"));
		// With both settings off only PlayIgonreSettings sounds. The delayed money clip stays
		// silent even though sound is re-enabled before its 0.3 s delay ends.
		a.PlayDelay("money", 0.3f);
		a.PlayBG("firstpage");
		a.PlayIgonreSettings("toast");
		Profile.soundEnable = true;
		Engine.Run(0.5f);
		Assert.Equal(new[] { "sound: toast" }, Engine.log.Where(l => l.StartsWith("sound:")));
		// A missing clip logs once and returns null on each play path, leaving no Audio object
		// behind.
		Assert.Null(a.Play("nosuch"));
		Assert.Contains("log: no clip nosuch", Engine.log);
		Assert.Null(a.Play("nosuch", a.transform, false));
		Assert.Null(a.PlayIgonreSettings("nosuch"));
		Engine.Step();
		Assert.True(GameObject.Find("Audio: nosuch") == null && GameObject.Find("Audio:nosuch") == null);
		// A second AudioManager removes itself on the next Step, and INSTANCE stays the first one.
		AudioManager again = Audio();
		Engine.Step();
		Assert.True(again == null);
		Assert.Same(a, AudioManager.INSTANCE);
	}
}
