/*
 * Merges the meshes of tracked objects into one mesh under a child named CombinedMesh and hides
 * their own renderers while they are tracked. Init must run first to create that mesh.
 * AddDeleteObject changes the tracked set and rebakes, and once the mesh exists LateUpdate rebakes
 * every frame so moved objects follow.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrkMeshBaker : MonoBehaviour {

	public Renderer combinedRender;
	Mesh mesh;
	List<GameObject> objects = new List<GameObject>();

	public void Init() {
		GameObject combined = new GameObject("CombinedMesh");
		combined.transform.parent = transform;
		mesh = new Mesh();
		combined.AddComponent<MeshFilter>().mesh = mesh;
		combinedRender = combined.AddComponent<MeshRenderer>();
	}

	public void AddDeleteObject(GameObject[] addObjects, GameObject[] deleteObjects) {
		if (deleteObjects != null) {
			for (int i = 0; i < deleteObjects.Length; i++) {
				objects.Remove(deleteObjects[i]);
				SetRendererEnabled(deleteObjects[i], true);
			}
		}
		if (addObjects != null) {
			for (int i = 0; i < addObjects.Length; i++) {
				objects.Add(addObjects[i]);
				SetRendererEnabled(addObjects[i], false);
			}
		}
		Bake();
	}

	void SetRendererEnabled(GameObject go, bool enabled) {
		Renderer r = go.GetComponent<Renderer>();
		if (r != null) {
			r.enabled = enabled;
		}
	}

	void LateUpdate() {
		if (mesh != null) {
			Bake();
		}
	}

	void Bake() {
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		for (int i = 0; i < objects.Count; i++) {
			MeshFilter filter = objects[i].GetComponent<MeshFilter>();
			if (filter == null || filter.sharedMesh == null) {
				continue;
			}
			Vector3[] partVertices = filter.sharedMesh.vertices;
			int[] partTriangles = filter.sharedMesh.triangles;
			// Part triangles index into the merged list, so each index is shifted by the vertex
			// count before it: after a 24-vertex part, index 0 of the next part becomes 24.
			int start = vertices.Count;
			// Only position is applied, so a part 2 units to the right of this object has every
			// vertex moved 2 units right.
			Vector3 offset = objects[i].transform.position - transform.position;
			for (int v = 0; v < partVertices.Length; v++) {
				vertices.Add(partVertices[v] + offset);
			}
			uv.AddRange(filter.sharedMesh.uv);
			for (int t = 0; t < partTriangles.Length; t++) {
				triangles.Add(partTriangles[t] + start);
			}
		}
		mesh.Clear();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
	}
}
