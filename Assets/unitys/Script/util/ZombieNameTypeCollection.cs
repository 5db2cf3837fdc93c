/*
 * Keeps a two-way lookup between EnemyType values and lowercase enemy names, built once in a
 * lazily created singleton. The names match the enemy bundle names that CBundleResourcesManager
 * loads, such as husk1 or huskprime. FindType and FindString read the two dictionaries that Build
 * fills. When a key is missing, they log an error and return EnemyType.NONE or an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieNameTypeCollection
{
	public Dictionary<EnemyType,ZombieNameTypeItem> intItem;
	public Dictionary<string,ZombieNameTypeItem> stringItem;
	private static ZombieNameTypeCollection _INSTANCE;
	public static ZombieNameTypeCollection INSTANCE {
		get {
			if(_INSTANCE == null){
	 			_INSTANCE = new ZombieNameTypeCollection();		
			}
			return _INSTANCE; 
		}
	}
	private ZombieNameTypeCollection ()
	{
		ZombieNameTypeItem burster = new ZombieNameTypeItem (EnemyType.Burster, "burster");
		ZombieNameTypeItem goliath = new ZombieNameTypeItem (EnemyType.Goliath, "goliath");
		ZombieNameTypeItem hellion = new ZombieNameTypeItem (EnemyType.Hellion, "hellion");
		ZombieNameTypeItem husk1 = new ZombieNameTypeItem (EnemyType.Husk1, "husk1");
		ZombieNameTypeItem husk2 = new ZombieNameTypeItem (EnemyType.Husk2, "husk2");
		ZombieNameTypeItem husk3 = new ZombieNameTypeItem (EnemyType.Husk3, "husk3");
		ZombieNameTypeItem huskPrime = new ZombieNameTypeItem (EnemyType.HuskPrime, "huskprime");
		ZombieNameTypeItem  locust = new ZombieNameTypeItem (EnemyType.Locust, "locust");
		ZombieNameTypeItem  thumper = new ZombieNameTypeItem (EnemyType.Thumper, "thumper");
		ZombieNameTypeItem  wraith = new ZombieNameTypeItem (EnemyType.Wraith, "wraith");
		ZombieNameTypeItem  meredith = new ZombieNameTypeItem (EnemyType.Meredith, "meredith");
		ZombieNameTypeItem  acolyte = new ZombieNameTypeItem (EnemyType.Acolyte, "acolyte");
		Build (burster, goliath, hellion, husk1, husk2, husk3, huskPrime, locust, thumper, wraith, meredith, acolyte);
	}

	/// <summary>
	/// Both dictionaries are filled with Add, so every type and every name passed in must be
	/// unique; a repeat throws.
	/// </summary>
	private void Build(params ZombieNameTypeItem[] list)
	{
		intItem = new Dictionary<EnemyType,ZombieNameTypeItem> ();
		stringItem = new Dictionary<string, ZombieNameTypeItem> ();
		for (int i = 0, l = list.Length; i < l; i++) {
			intItem.Add(list[i].ZombieType,list[i]);
			stringItem.Add(list[i].zombieBundleName,list[i]);
		}

	}

	/// <summary>
	/// Uses the default case-sensitive comparer, so Husk1 does not match husk1 and returns NONE.
	/// </summary>
	public EnemyType FindType(string name){
		if (stringItem.ContainsKey (name)) {
			return stringItem[name].ZombieType;		
		}
		Debug.LogError ("faild " + name + " : do you forget set items");
		return EnemyType.NONE;
	}

	public string FindString(EnemyType type){
		if (intItem.ContainsKey (type)) {
			return intItem[type].zombieBundleName;		
		}
		Debug.LogError ("faild type " + type + " : do you forget set items");
		return string.Empty;
	}


}

/// <summary>
/// Pairs one EnemyType with its bundle name; Build requires both to be unique across all items.
/// </summary>
public class ZombieNameTypeItem
{
	public EnemyType ZombieType;
	public string zombieBundleName;

	public ZombieNameTypeItem (EnemyType type, string bundleName)
	{
		ZombieType = type;
		zombieBundleName = bundleName;
	}
}
