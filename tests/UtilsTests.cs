using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The Utils library.
public class UtilsTests {
	public class Probe : MonoBehaviour {
		public int pings;
		void Ping() { pings++; }
	}

	[Fact]
	public void RectsIntersectAndValuesFallBetween() {
		Assert.Equal(new Rect(5, 5, 5, 3), Utils.Intersects(new Rect(0, 0, 10, 8), new Rect(5, 5, 10, 10)));
		Assert.Equal(new Rect(0, 0, 0, 0), Utils.Intersects(new Rect(0, 0, 4, 4), new Rect(5, 5, 1, 1)));
		Assert.True(Utils.isIntersects(new Rect(0, 0, 5, 5), new Rect(5, 5, 1, 1)));
		Assert.False(Utils.isIntersects(new Rect(0, 0, 5, 5), new Rect(0, 6, 1, 1)));
		Assert.True(Utils.Between(10f, 0f, 10f));
		Assert.False(Utils.Between(-1f, 0f, 10f));
	}

	[Fact]
	public void ComponentsAreCollectedAndTreesTraversedAndMoved() {
		TestGame.Reset();
		GameObject root = new GameObject("root"), a = new GameObject("a"), c = new GameObject("c"), b = new GameObject("b");
		a.transform.parent = root.transform;
		c.transform.parent = a.transform;
		b.transform.parent = root.transform;
		Probe p1 = root.AddComponent<Probe>(), p2 = c.AddComponent<Probe>();
		List<Probe> found = new List<Probe>();
		Utils.GetComponentsInChildren(root, found);
		Assert.Equal(new[] { p1, p2 }, found);
		Utils.GetComponentsInChildren<Probe>(null, found);
		Assert.Contains("log: error!", Engine.log);
		List<string> names = new List<string>();
		root.transform.Traversal(t => names.Add(t.name), false);
		Assert.Equal(new[] { "a", "c", "b" }, names);
		root.Traversal(typeof(Probe), "Ping");
		a.Traversal(typeof(Probe), "Ping", false);
		Engine.Step();
		Assert.Equal(1, p1.pings);
		Assert.Equal(2, p2.pings);
		root.transform.position = new Vector3(1, 1, 7);
		root.Move(2, 3);
		Assert.Equal(new Vector3(3, 4, 7), root.transform.position);
		c.SetPosition(new Vector2(-1, -2));
		Assert.Equal(new Vector3(-1, -2, 7), c.transform.position);
		c.SetLocalPosition(new Vector2(5, 6));
		Assert.Equal(new Vector3(5, 6, 0), c.transform.localPosition);
	}
}
