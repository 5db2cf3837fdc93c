/*
 * Builds the two-part background for a MapType. SetMap looks up the type's bundle, takes its first
 * two listed textures as the left and right halves, and caches them in currentData with regions
 * covering each whole texture. CreateSceneObject reuses that cache when the type matches, destroys
 * any previous scene object, and places the two halves side by side under a new one.
 */
using UnityEngine;

public enum MapType {
	Halo,
	Host,
	Mine,
	Omega,
	Road,
	Room,
	Ruin
}

public class BgData {
	public MapType type;
	public Texture2D left;
	public Texture2D right;
	public Rect regionLeft;
	public Rect regionRight;
}

public class BgSettor : MonoBehaviour {

	public BgData currentData;
	GameObject sceneObject;

	public static BundleItem GetBundle(MapType type) {
		CBundleResourcesManager m = CBundleResourcesManager.INSTANCE;
		// The array order must follow the MapType declaration order, because the enum's integer
		// value is used as the index.
		return new BundleItem[] {m.loadSpaceHalo, m.loadSpaceHost, m.loadSpaceMine, m.loadSpaceOmega, m.loadSpaceRoad,
			m.loadSpaceRoom, m.loadSpaceRuin}[(int)type];
	}

	public void SetMap(MapType type) {
		string[] textures = GetBundle(type).allContains;
		BgData data = new BgData();
		data.type = type;
		data.left = CBundleResourcesManager.INSTANCE.GetValue<Texture2D>(textures[0]);
		data.right = CBundleResourcesManager.INSTANCE.GetValue<Texture2D>(textures[1]);
		data.regionLeft = new Rect(0f, 0f, data.left.width, data.left.height);
		data.regionRight = new Rect(0f, 0f, data.right.width, data.right.height);
		currentData = data;
	}

	public GameObject CreateSceneObject(MapType type) {
		if (currentData == null || currentData.type != type) {
			SetMap(type);
		}
		if (sceneObject != null) {
			Destroy(sceneObject);
		}
		sceneObject = new GameObject("Map" + type);
		AddPart(currentData.left, currentData.regionLeft, -0.5f);
		AddPart(currentData.right, currentData.regionRight, 0.5f);
		return sceneObject;
	}

	void AddPart(Texture2D texture, Rect region, float side) {
		GameObject part = new GameObject(texture.name);
		part.transform.parent = sceneObject.transform;
		// Each half is offset by half its width, -0.5 for the left and +0.5 for the right. A
		// 512-wide half sits at -256 or 256, and with Sprite scaling each part to its width, equal
		// halves meet at the origin.
		part.transform.localPosition = new Vector3(side * (region.xMax - region.xMin), 0f, 0f);
		Sprite sprite = part.AddComponent<Sprite>();
		sprite.texture = texture;
		sprite.SetImageRegion(region);
	}
}
