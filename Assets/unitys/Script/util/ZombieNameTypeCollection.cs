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
		ZombieNameTypeItem b1 = new ZombieNameTypeItem (EnemyType.Burster, "burster");
		ZombieNameTypeItem b2 = new ZombieNameTypeItem (EnemyType.Goliath, "goliath");
		ZombieNameTypeItem b3 = new ZombieNameTypeItem (EnemyType.Hellion, "hellion");
		ZombieNameTypeItem b4 = new ZombieNameTypeItem (EnemyType.Husk1, "husk1");
		ZombieNameTypeItem b5 = new ZombieNameTypeItem (EnemyType.Husk2, "husk2");
		ZombieNameTypeItem b6 = new ZombieNameTypeItem (EnemyType.Husk3, "husk3");
		ZombieNameTypeItem b7 = new ZombieNameTypeItem (EnemyType.HuskPrime, "huskprime");
		ZombieNameTypeItem  b8 = new ZombieNameTypeItem (EnemyType.Locust, "locust");
		ZombieNameTypeItem  b9 = new ZombieNameTypeItem (EnemyType.Thumper, "thumper");
		ZombieNameTypeItem  b10 = new ZombieNameTypeItem (EnemyType.Wraith, "wraith");
		ZombieNameTypeItem  b11 = new ZombieNameTypeItem (EnemyType.Meredith, "meredith");
		ZombieNameTypeItem  b12 = new ZombieNameTypeItem (EnemyType.Acolyte, "acolyte");
		Build (b1, b2, b3, b4, b5, b6, b7, b8, b9, b10, b11, b12);
	}

	private void Build(params ZombieNameTypeItem[] list)
	{
		intItem = new Dictionary<EnemyType,ZombieNameTypeItem> ();
		stringItem = new Dictionary<string, ZombieNameTypeItem> ();
		for (int i = 0, l = list.Length; i < l; i++) {
			intItem.Add(list[i].ZombieType,list[i]);
			stringItem.Add(list[i].zombieBundleName,list[i]);
		}

	}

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
