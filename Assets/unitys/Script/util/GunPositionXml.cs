/*
 * Reads per-gun angle limits from the gunposition text resource once, on the first lookup through
 * the shared instance.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataItem {
	public float minAngle;
	public float maxAngle;
}

public class GunPositionXml {

	public static readonly GunPositionXml INSTANCE = new GunPositionXml();

	Dictionary<string, DataItem> items;

	public DataItem getItem(string name) {
		if (items == null) {
			Read();
		}
		DataItem item;
		// A missing name is logged and null is returned, so callers need to check the result.
		if (!items.TryGetValue(name, out item)) {
			Debug.LogError("GunPositionXml: no item " + name);
		}
		return item;
	}

	void Read() {
		items = new Dictionary<string, DataItem>();
		TextAsset asset = Resources.Load("gunposition", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		// Every gun element anywhere below the root counts. A repeated name keeps the last one,
		// and a missing angle attribute makes float.Parse throw.
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("gun")) {
			DataItem item = new DataItem();
			item.minAngle = float.Parse(e.GetAttribute("minAngle"), System.Globalization.CultureInfo.InvariantCulture);
			item.maxAngle = float.Parse(e.GetAttribute("maxAngle"), System.Globalization.CultureInfo.InvariantCulture);
			items[e.GetAttribute("name")] = item;
		}
	}
}
