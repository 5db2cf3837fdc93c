/*
 * Tracks asset bundles for guns, enemies, stage textures and shared gun textures as
 * reference-counted BundleItem objects, and builds configured gun objects from loaded prefabs.
 * Callers queue items with AddTask or loadEnemyResources, then call StartLoad, which starts one
 * CBundleLoader per queued item and moves each item into loadedList. IsLoaded turns true once
 * every loader callback has removed its item from loadingList. Assets are looked up by name
 * through GetValue, which reads allLoadedObject. The release methods decrement semaphore counts
 * and unload a bundle, with its name entries, once its count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBundleResourcesManager
{
	private static CBundleResourcesManager _INSTANT;
	/// <summary>
	/// Created lazily on first access. The private constructor builds every BundleItem at that
	/// point, so each item object stays the same for the whole run.
	/// </summary>
	public static CBundleResourcesManager INSTANCE {
		get {
			if (_INSTANT == null) {
				_INSTANT = new CBundleResourcesManager ();	
			}
			return _INSTANT;
		}
	}

	/// <summary>
	/// Keyed by asset names from the items' allContains lists; Release removes the entries of an
	/// unloaded bundle.
	/// </summary>
	public Dictionary<string,Object> allLoadedObject = new Dictionary<string, Object>();
	/// <summary>
	/// Maps each contained asset name to the item that owns it; Load adds the entries and Release
	/// removes them.
	/// </summary>
	public Dictionary<string,BundleItem > stringBundles = new Dictionary<string, BundleItem> ();


	/// <summary>
	/// Returns the stored object cast with as. A name whose object is of another type yields null
	/// just like a missing name, but only a missing name is logged.
	/// </summary>
	public T GetValue<T>(string name) where T : Object {
		if (allLoadedObject.ContainsKey (name)) {
			return allLoadedObject[name] as T;
		} else {
			Debug.LogError("Failed " + name);
			Debug.LogError("Failed "+name);
			return null;
		}
	}


	/// <summary>
	/// Queues the enemy's texture bundle through AddTask and returns that same item, so the caller
	/// can later release it. An EnemyType with no case logs an error and returns null without
	/// queuing anything.
	/// </summary>
	public BundleItem loadEnemyResources(EnemyType enemyType){
		switch(enemyType){
		case EnemyType.Husk1:
			AddTask(loadHusk1);
			return  loadHusk1;
		case EnemyType.Locust:
			AddTask(loadLocust);
			return loadLocust;
		case EnemyType.Husk2:
			AddTask(loadHusk2);
			return loadHusk2;
		case EnemyType.Burster:
			AddTask(loadBurster);
			return loadBurster;
		case EnemyType.Wraith:
			AddTask(loadWraith);
			return  loadWraith;
		case EnemyType.Thumper:
			AddTask(loadThumper);
			return  loadThumper;
		case EnemyType.Hellion:
			AddTask(loadHellion);
			return loadHellion;
		case EnemyType.Goliath:
			AddTask(loadGoliath);
			return loadGoliath;
		case EnemyType.Husk3:
			AddTask(loadHusk3);
			return loadHusk3;
		case EnemyType.HuskPrime:
			AddTask(loadHuskPrime);
			return loadHuskPrime;
		case EnemyType.Meredith:
			AddTask(loadMeredith);
			return loadMeredith;
		case EnemyType.Acolyte:
			AddTask(loadAcolyte);
			return loadAcolyte;
		}
		Debug.LogError("gun!");
		return null;
	}

	/// <summary>
	/// Unlike the enemy lookup, this only returns the gun's item and does not queue it; queuing is
	/// left to the caller. A GunType with no case falls back to the EvoCyclone item.
	/// </summary>
	public BundleItem LoadGunResources(GunType type){
		switch(type){

		case GunType.TalosSprite:
			return loadTalosSprite;
		case GunType.EvoTremor:
			return loadEvoTremor;
		case GunType.TalosSpark:
			return loadTalosSpark;
		case GunType.TalosElectra:
			return loadTalosElectra;
		case GunType.EvoStriker:
			return loadEvoStriker;
		case GunType.TalosThunder:
			return  loadTalosThunder;
		case GunType.TalosTesla:
			return  loadTalosTesla;
		case GunType.TalosLightning:
			return  loadTalosLightning;
		case GunType.TalosInferno:
			return loadTalosInferno;
		case GunType.EvoQuake:
			return loadEvoQuake;
		case GunType.EvoCyclone:
			return loadEvoCyclone;
		case GunType.EvoTalon:
			return loadEvoTalon;
		case GunType.EvoTyphoon: 
			return loadEvoTyphoon;
		case GunType.EvoNova:
			return loadEvoNova;
		}
		return loadEvoCyclone;

	}

	/**创建枪械*/
	public static GameObject CreateGunFromBundle (string name,Texture2D BRDFTexture ,
	                                              Texture2D handTexture ,
	                                              Texture2D gunFireTexture,
	                                              Texture2D fireGunTexture,
	                                              Texture2D gunSmokeTexture,
	                                              Texture2D gunFireParticleTexture
	                                              ){
		
		//默认设置	
		GameObject target = null;
		// The prefab must already be in allLoadedObject under name; otherwise GetValue logs an
		// error and returns null, and there is nothing to instantiate.
		target = GameObject.Instantiate(INSTANCE.GetValue<GameObject>(name)) as GameObject;
		GameObject gun = target;
		
		
		Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
		
		Shader brdfShader = Shader.Find("Mobile/BRDFLit (Supports Backlight)");
		// One BRDF material instance is shared by the weapon renderer and every renderer that
		// reaches the final else. Its _MainTex therefore ends up as the weapon's texture for all
		// of them, and with several weapon renderers the last one visited sets it.
		Material brdfMaterial = new Material(brdfShader);
		if (Shader.Find ("Unlit/Texture") == null) {
			CAndroidDebuger.Log("Unlit/Texture");
		}
		Material handMaterial= new Material(Shader.Find("Unlit/Texture"));
		handMaterial.SetTexture("_MainTex",handTexture);


		Material gunFireMaterial = new Material (Shader.Find("Particles/Additive"));
		gunFireMaterial.SetTexture("_MainTex",gunFireTexture);
		
		// Renderers are told apart only by object name, so the prefab's child names decide which
		// material each receives.
		for (int i=0;i<renderers.Length;i++)	{
			
			if(renderers[i].name == "handleft" || renderers[i].name == "handright")
			{
				renderers[i].material = handMaterial;
			}
			else if (renderers[i].name == "gunFire")
			{
				renderers[i].material = gunFireMaterial;
			}
			else if(renderers[i].name == "weapon")
			{
				// This renderer's existing material supplies the weapon texture and the _Influence
				// value, which are copied into the BRDF material before it replaces this one.
				Material sourceMaterial = renderers[i].material;
				
				Texture mainTexture = sourceMaterial.GetTexture("_MainTex");
				
				brdfMaterial.SetTexture("_MainTex",mainTexture);
				brdfMaterial.SetTexture("_BRDFTex",BRDFTexture);
				brdfMaterial.SetFloat("_Influence",sourceMaterial.GetFloat("_Influence"));
				renderers[i].material = brdfMaterial;
			}
			else if (renderers[i].name == "gunSmoke")
			{
			}
			else{
				// Renderers named gunSmoke are skipped above because they receive smokeMaterial at
				// the end; any renderer not matched by name gets the shared BRDF material.
				renderers[i].material = brdfMaterial;
			}
		}

		//火焰材质
		Material fireParticleMaterial  = new Material (Shader.Find("Particles/Additive"));
		fireParticleMaterial.SetTexture("_MainTex",gunFireParticleTexture);
		//焰材质
		Material fireGunMaterial  = new Material (Shader.Find("Particles/Additive"));
		fireGunMaterial.SetTexture("_MainTex",fireGunTexture);
		
		// Each FireGunEffect system gets fireGunMaterial and is collected for the inferno pair. A
		// gunfireparticle system gets fireParticleMaterial and is kept as the single fire
		// particle, and if several carry that name the last one wins.
		Component[] particleComponents= Helper.GetComponents(gun, typeof(ParticleSystem));
		// Holds two FireGunEffect systems; pindex counts how many have been stored.
		ParticleSystem[] infernoParticles = new ParticleSystem[2];
		int pindex = 0;
		ParticleSystem singleParticle = null;
		for (int i =0;i<particleComponents.Length;i++)
		{
			if(particleComponents[i].name == "FireGunEffect")
			{
				(particleComponents[i] as ParticleSystem).renderer.material = fireGunMaterial;
				infernoParticles[pindex] = particleComponents[i] as ParticleSystem;
				pindex ++;
			} else if (particleComponents[i].name == "gunfireparticle")
			{
				(particleComponents[i] as ParticleSystem).renderer.material = fireParticleMaterial;
				
				singleParticle = particleComponents[i] as ParticleSystem;
			}
		}
		
		
		UniqueKey key = gun.AddComponent<UniqueKey>();
		key.key = name;
		
		
		//枪的偏移角度
		GunJump jump =gun.AddComponent<GunJump>();
		// The angle range for GunJump is read from GunPositionXml under the same name; item is
		// used without a null check, so the name needs an entry there.
		DataItem item= GunPositionXml.INSTANCE.getItem(name);
		jump.minAngle = item.minAngle;
		jump.maxAngle = item.maxAngle;
		
		
		
		//烟雾
		Transform target_smoke = Helper.GetComponent(gun,"gunSmoke",typeof(Transform)) as Transform;
		// The gunSmoke and gunFireNode children are both required, because the lookup results are
		// used without a null check.
		target_smoke.gameObject.AddComponent<GunSmoke>();
		
		//开火
		Transform target_fire = Helper.GetComponent(gun,"gunFireNode",typeof(Transform)) as Transform;
		target_fire.gameObject.AddComponent<GunFire>();
		
		
		// GunController goes on the first child of the gun root, not on the root itself, so the
		// prefab needs at least one child.
		GunController controller = gun.transform.GetChild(0).gameObject.AddComponent<GunController>();
		// When the first FireGunEffect found has a gravityModifier of zero or more, the two are
		// swapped: first 0.5 and second -0.2 become [-0.2, 0.5]. Only in that case are both
		// cleared, stopped and set not to play on awake. A negative first modifier leaves the
		// order and play settings as found. With fewer than two, infernoParticles is not assigned
		// at all.
		if (pindex >= 2) {
			ParticleSystem p1 = infernoParticles[0];
			ParticleSystem p2 = infernoParticles[1];
			if(p1.gravityModifier >= 0){
				infernoParticles[0] = p2;
				infernoParticles[1] =p1;
				infernoParticles[0].Clear();
				infernoParticles[1].Clear();
				infernoParticles[0].playOnAwake = false;
				infernoParticles[1].playOnAwake = false;
				infernoParticles[0].Stop();
				infernoParticles[1].Stop();
			}
			controller.infernoParticles = infernoParticles;
		}

		// A child named gunfireparticle is required here. Its continuous emission rate is zeroed
		// and it is handed to GunController.
		singleParticle.playOnAwake = false;
		singleParticle.emissionRate = 0;
		controller.gunFireParticle = singleParticle;
		
		ParticleSystem smoke_particle = Helper.GetComponent(gun, "gunSmoke",typeof(ParticleSystem)) as ParticleSystem;
		Material smokeMaterial  = new Material (Shader.Find("Particles/Additive"));
		smokeMaterial.SetTexture("_MainTex",gunSmokeTexture);
		
		smoke_particle.renderer.sharedMaterial = smokeMaterial;
		
		return target;
	}



	/// <summary>
	/// Loads everything queued by AddTask in one batch. It refuses to start while loadingList is
	/// non-empty, that is, while an earlier batch still has loaders that haven't called back. Each
	/// item is moved to loadedList right away, before its download finishes; completion is tracked
	/// only through loadingList.
	/// </summary>
	public void StartLoad(){
		if (loadingList.Count > 0) {
			Debug.LogError("All ready loaded");
			return;
		}
		loadingList.Clear ();
		// loadingList is filled before any Load call, so every completion callback finds its item
		// to remove.
		loadingList.AddRange (toLoadList);
		int size = toLoadList.Count;
		for (int i = 0; i < size; i++) {
			Load(toLoadList[i]);
		}
		// Walking backwards lets RemoveAt drop the tail entry each step without shifting the rest.
		// It also appends the items to loadedList in reverse queue order: a queue of [A, B, C]
		// appends C, B, A.
		for (int i = size -1; i >= 0; i--) {
			loadedList.Add(toLoadList[i]);
			toLoadList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Items whose loader has not yet reported completion; the callbacks set up in Load empty it
	/// one entry at a time.
	/// </summary>
	private List<BundleItem> loadingList;

	/// <summary>
	/// True when no loader is outstanding, which is also the case before the first StartLoad.
	/// </summary>
	public bool IsLoaded(){
		return loadingList.Count <= 0;
	}
	
	/// <summary>
	/// Releases every loaded item not in unReleaseList. Membership is checked by reference, so the
	/// keep list must hold this manager's own BundleItem objects. Each Release decrements only
	/// once, so an item with a count of 2 stays loaded.
	/// </summary>
	public void StartReleaseExcept(List<BundleItem> unReleaseList)
	{
		int size = loadedList.Count;
		// Runs in reverse because Release can remove the current entry from loadedList; going
		// downward, the indices still to visit are unaffected.
		for (int i = size - 1; i >= 0; i--) {
			if(!unReleaseList.Contains(loadedList[i]))
			{
				Release (loadedList[i]);
			}
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	/// <summary>
	/// Decrements each loaded item once. Items at a count of 1 are unloaded, and items at 2 drop to
	/// 1 and stay loaded.
	/// </summary>
	public void StartRelease(){
		int size = loadedList.Count;
		for (int i = size -1; i >= 0; i--) {
			Release(loadedList[i]);
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	/// <summary>
	/// Like StartRelease, but limited to loaded items that are also in list; items in list that
	/// aren't loaded are ignored.
	/// </summary>
	public void StartRelease(List<BundleItem> list){
		int size = loadedList.Count;
		for (int i = size -1; i >= 0; i--) {
			if(list.Contains(loadedList[i])){
				Release(loadedList[i]);
			}
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	/// <summary>
	/// Forces everything out. Because each count is zeroed first, the decrement in Release goes to
	/// -1, which Release resets to 0 before unloading the item, however many AddTask calls it had.
	/// </summary>
	public void DoReleaseAll(){
		int size = loadedList.Count;
		for (int i = size -1; i >= 0; i--) {
			loadedList[i].semaphore = 0;
		}
		StartRelease ();
	} 

	/// <summary>
	/// toLoadList holds items queued by AddTask and not yet started. loadedList holds items whose
	/// load has started and that have not yet been released.
	/// </summary>
	public List<BundleItem> toLoadList;
	public List<BundleItem> loadedList;

	public BundleItem loadGunAdditionTex;
	
	public BundleItem loadEvoCyclone;
	public BundleItem loadTalosSprite;
	public BundleItem loadEvoTremor;
	public BundleItem loadTalosSpark;
	public BundleItem loadTalosElectra;
	public BundleItem loadEvoStriker;
	public BundleItem loadTalosThunder;
	public BundleItem loadTalosTesla;
	public BundleItem loadTalosLightning;
	public BundleItem loadTalosInferno;
	public BundleItem loadEvoQuake;
	public BundleItem loadEvoTalon;
	public BundleItem loadEvoTyphoon;
	public BundleItem loadEvoNova;

	//ENEMY 
	public BundleItem loadHusk1;
	public BundleItem loadHuskPrime;
	public BundleItem loadHusk2;
	public BundleItem loadBurster;
	public BundleItem loadWraith;
	public BundleItem loadThumper;
	public BundleItem loadHellion;
	public BundleItem loadGoliath;
	public BundleItem loadHusk3;
	public BundleItem loadLocust;
	public BundleItem loadMeredith;
	public BundleItem loadAcolyte;


	//STAGE TEXTURE
	public BundleItem loadSpaceHalo;
	public BundleItem loadSpaceHost;
	public BundleItem loadSpaceMine;
	public BundleItem loadSpaceOmega;
	public BundleItem loadSpaceRoad;
	public BundleItem loadSpaceRoom;
	public BundleItem loadSpaceRuin;

	/// <summary>
	/// Android URL into the assets folder packed inside the application archive. Load appends the
	/// bundle name and .assetbundle, giving for example LocalURL followed by husk1.assetbundle.
	/// </summary>
	public static readonly string LocalURL = "jar:file://"+Application.dataPath +"!/assets/Android/";


	/// <summary>
	/// Creates every bundle item once. The list methods find items with Contains, and BundleItem
	/// does not override equality, so callers must reuse these field instances rather than build
	/// their own.
	/// </summary>
	private CBundleResourcesManager() {
		toLoadList = new List<BundleItem> ();
		loadedList = new List<BundleItem> ();
		loadingList = new List<BundleItem> ();

		loadHusk1 = new BundleItem (CBundleType.Texture2D, LocalURL, "husk1", new string[] {"husk1_0"});
		loadHuskPrime = new BundleItem (CBundleType.Texture2D, LocalURL, "huskprime", new string[] {"huskprime_0","huskprime_1"});
		loadHusk2 = new BundleItem (CBundleType.Texture2D, LocalURL, "husk2", new string[] {"husk2_0","husk2_1"});
		loadBurster = new BundleItem (CBundleType.Texture2D, LocalURL, "burster", new string[] {"burster_0","burster_1"});
		loadWraith = new BundleItem (CBundleType.Texture2D, LocalURL, "wraith",  new string[] {"wraith_0","wraith_1"});
		loadThumper = new BundleItem (CBundleType.Texture2D, LocalURL, "thumper",  new string[] {"thumper_0","thumper_1"});
		loadHellion = new BundleItem (CBundleType.Texture2D, LocalURL, "hellion",  new string[] {"hellion_0","hellion_1"});
		loadGoliath = new BundleItem (CBundleType.Texture2D, LocalURL, "goliath",  new string[] {"goliath_0","goliath_1"});
		loadHusk3 = new BundleItem (CBundleType.Texture2D, LocalURL, "husk3",  new string[] {"husk3_0","husk3_1"});
		loadLocust = new BundleItem (CBundleType.Texture2D, LocalURL, "locust",  new string[] {"locust_0","locust_1"});
		loadMeredith = new BundleItem (CBundleType.Texture2D, LocalURL, "meredith",  new string[] {"meredith_0","meredith_1"});
		loadAcolyte = new BundleItem (CBundleType.Texture2D, LocalURL, "acolyte",  new string[] {"acolyte_0","acolyte_1"});


		loadEvoCyclone = new BundleItem (CBundleType.GameObject, LocalURL, "EvoCyclone", new string[] {"EvoCyclone","EvoCycloneGun"});
		loadTalosSprite = new BundleItem (CBundleType.GameObject, LocalURL, "TalosSprite", new string[] {"TalosSprite","TalosSpriteGun" });
		loadEvoTremor = new BundleItem (CBundleType.GameObject, LocalURL, "EvoTremor", new string[] {"EvoTremor","EvoTremorGun"});
		loadTalosSpark= new BundleItem (CBundleType.GameObject, LocalURL, "TalosSpark", new string[] {"TalosSpark","TalosSparkGun"});
		loadTalosElectra= new BundleItem (CBundleType.GameObject, LocalURL, "TalosElectra", new string[] {"TalosElectra","TalosElectraGun"});
		loadEvoStriker=  new BundleItem (CBundleType.GameObject, LocalURL, "EvoStriker", new string[] {"EvoStriker","EvoStrikerGun"});
		loadTalosThunder = new BundleItem (CBundleType.GameObject, LocalURL, "TalosThunder", new string[] {"TalosThunder","TalosThunderGun"});
		loadTalosTesla= new BundleItem (CBundleType.GameObject, LocalURL, "TalosTesla", new string[] {"TalosTesla","TalosTeslaGun"});
		loadTalosLightning= new BundleItem (CBundleType.GameObject, LocalURL, "TalosLightning", new string[] {"TalosLightning","TalosLightningGun"} );
		loadTalosInferno= new BundleItem (CBundleType.GameObject, LocalURL, "TalosInferno", new string[] {"TalosInferno","TalosInfernoGun"});
		loadEvoQuake= new BundleItem (CBundleType.GameObject, LocalURL, "EvoQuake", new string[] {"EvoQuake","EvoQuakeGun"});
		loadEvoTalon=  new BundleItem (CBundleType.GameObject, LocalURL, "EvoTalon", new string[] {"EvoTalon","EvoTalonGun"});
		loadEvoTyphoon=  new BundleItem (CBundleType.GameObject, LocalURL, "EvoTyphoon", new string[] {"EvoTyphoon","EvoTyphoonGun"});
		loadEvoNova=  new BundleItem (CBundleType.GameObject, LocalURL, "EvoNova", new string[] {"EvoNova","EvoNovaGun"});

		loadSpaceHalo = new BundleItem (CBundleType.Texture2D, LocalURL, "spacehalo", new string[] {"space_halo0","space_halo1"});
		loadSpaceHost = new BundleItem (CBundleType.Texture2D, LocalURL, "spacehost", new string[] {"space_host0","space_host1"});
		loadSpaceMine = new BundleItem (CBundleType.Texture2D, LocalURL, "spacemine", new string[] {"space_mine0","space_mine1"});
		loadSpaceOmega = new BundleItem (CBundleType.Texture2D, LocalURL, "spaceomega", new string[] {"space_omega0","space_omega1"});
		loadSpaceRoad = new BundleItem (CBundleType.Texture2D, LocalURL, "spaceroad", new string[] {"space_road0","space_road1"});
		loadSpaceRoom = new BundleItem (CBundleType.Texture2D, LocalURL, "spaceroom", new string[] {"space_room0","space_room1"});
		loadSpaceRuin = new BundleItem (CBundleType.Texture2D, LocalURL, "spaceruin", new string[] {"space_ruin0","space_ruin1"});

		loadGunAdditionTex = new BundleItem (CBundleType.Texture2D, LocalURL, "GunAddition", new string[] {"BRDF_dark_Tex", "BRDF_light_Tex","GunFlash_Tex","GunSmoke_Tex","HumanHand_Tex","GunFlash_Tex1"});
	}

	private static Color talosColor = new Color (0.26f,0.317f,0.792f,0.8f);

	private static Color evoColor = new Color (1f,1f,1f, 0.56f);
	



	/// <summary>
	/// Starts one download. A new GameObject hosts a CBundleLoader for path + name + .assetbundle,
	/// and its completion callback removes the item from loadingList, which is what IsLoaded
	/// watches.
	/// </summary>
	private void Load(BundleItem item){
		GameObject g = new GameObject ("Load " + item.name);
		CBundleLoader loader= g.AddComponent<CBundleLoader> ();
		loader.SetData1 (item.path + item.name + ".assetbundle",item);
		loader.Load1 (() => {
			loadingList.Remove(item);
		});
		// Asset names must be unique across bundles registered at the same time, because
		// Dictionary.Add throws on a key that is already present.
		for(int i = 0; i < item.allContains.Length;i++){
			stringBundles.Add(item.allContains[i],item);	
		}
	}

	/// <summary>
	/// Drops one reference. At zero or below, the count is pinned to 0, the item's asset names
	/// leave both dictionaries, the bundle is unloaded and the item leaves loadedList. For example,
	/// from a count of 2 the first call leaves 1 and keeps the bundle, and the second reaches 0 and
	/// unloads it. Each change to semaphore also fires the item's action listener.
	/// </summary>
	private void Release(BundleItem item){
		item.semaphore --;
		if (item.semaphore <= 0) {
			item.semaphore = 0;
			string[] allContains = item.allContains;
			if (allContains != null) {
				int size = allContains.Length;
				for (int i = 0; i < size; i++) {
					allLoadedObject.Remove (allContains [i]);
					stringBundles.Remove (allContains [i]);
				}
			}
			// Unload(true) also destroys the objects already loaded from this bundle, so anything
			// still using them loses them; the WWW reference is then dropped.
			item.bundle.assetBundle.Unload (true);
			item.bundle = null;
			loadedList.Remove (item);
		}
	}

	/// <summary>
	/// Queues each item in list order through the single-item overload.
	/// </summary>
	public void AddTask(List<BundleItem> item){
		for (int i = 0, l = item.Count; i < l; i++) {
			AddTask (item[i]);		
		}
	}

	/// <summary>
	/// Counts a new user of the item. A loaded item's count rises but is clamped at 2, so 2 becomes
	/// 3 and then 2, which fires the listener twice. An item that is neither loaded nor queued gets
	/// its count raised by one and is queued. An item already waiting in toLoadList is left
	/// unchanged, so queuing it twice before StartLoad still counts once.
	/// </summary>
	public BundleItem AddTask(BundleItem item){
		if(loadedList.Contains(item)){
			item.semaphore ++;
			if(item.semaphore > 2){
				item.semaphore = 2;
			}
		}else  if(!toLoadList.Contains(item)){
			item.semaphore++;
			toLoadList.Add(item);
		}
		return item;
	}

}



public enum CBundleType
{
	Texture2D,
	GameObject
}
