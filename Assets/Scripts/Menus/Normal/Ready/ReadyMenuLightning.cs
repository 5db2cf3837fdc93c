/// <summary>
/// Plays a sprite-sheet animation on a mesh by moving its UVs across a grid of width by height
/// frames, one step per interval seconds. Awake copies the shared mesh into a new instance so UV
/// edits stay on this object, and keeps the original UVs as the 0..1 template each frame is mapped
/// from. Show and Hide fade the material alpha in and out through a tween added on demand.
/// </summary>
[UnityEngine.RequireComponent(typeof(UnityEngine.MeshFilter))]
public class ReadyMenuLightning : UnityEngine.MonoBehaviour
{
	public int width;

	public int height;

	public float interval = 0.1f;

	public bool isVertical;

	private UnityEngine.Vector2[] originalUv;

	private UnityEngine.Vector2[] needUV;

	private UnityEngine.Color[] originalColor;

	private UnityEngine.MeshFilter filter;

	private int currentX;

	private int currentY;

	private float lastTime;

	private TweenMatAlpha alphaTweener;

	private void Awake()
	{
		currentX = 0;
		currentY = 0;
		filter = GetComponent<UnityEngine.MeshFilter>();
		// Mesh.uv returns a copy, so needUV serves as a reusable buffer that is written back to
		// the mesh.
		needUV = filter.sharedMesh.uv;
		originalUv = new UnityEngine.Vector2[needUV.Length];
		for (int i = 0; i < needUV.Length; i++)
		{
			originalUv[i] = needUV[i];
		}
		UnityEngine.Mesh mesh = new UnityEngine.Mesh();
		UnityEngine.Mesh sharedMesh = filter.sharedMesh;
		UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[sharedMesh.vertices.Length];
		UnityEngine.Vector2[] uvs = new UnityEngine.Vector2[sharedMesh.uv.Length];
		int[] triangles = new int[sharedMesh.triangles.Length];
		originalColor = sharedMesh.colors;
		for (int j = 0; j < vertices.Length; j++)
		{
			vertices[j] = sharedMesh.vertices[j];
		}
		for (int k = 0; k < uvs.Length; k++)
		{
			uvs[k] = sharedMesh.uv[k];
		}
		for (int l = 0; l < triangles.Length; l++)
		{
			triangles[l] = sharedMesh.triangles[l];
		}
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.colors = originalColor;
		// After this assignment filter.sharedMesh refers to the new instance, so ChangeUV edits
		// only this object's mesh.
		filter.mesh = mesh;
		ChangeUV(1, 0);
	}

	/// <summary>
	/// Frames advance left to right, then down a row; after the last row the animation wraps to row
	/// 0.
	/// </summary>
	private void ChangeNext()
	{
		currentX++;
		if (currentX >= width)
		{
			currentX = 0;
			currentY++;
		}
		if (currentY >= height)
		{
			currentY = 0;
		}
		ChangeUV(currentX, currentY);
	}

	private void ChangeUV(int x, int y)
	{
		// Each frame spans 1/width in u and 1/height in v; v is stepped downward from 1 so row 0
		// is the top row. E.g. width 4, height 2, frame (1,0): an original UV of (1,1) maps to
		// (0.5, 0.5), so the frame covers u 0.25 to 0.5 and v 0.5 to 1.
		float uStep = 1f / (1f * width);
		float vStep = -1f / (1f * height);
		int vertexCount = filter.sharedMesh.vertices.Length;
		float uStart = x * uStep;
		float vStart = 1f + y * vStep;
		for (int i = 0; i < vertexCount; i++)
		{
			if (isVertical)
			{
				// When isVertical is set the template's x and y are swapped, turning the frame by
				// a quarter turn on the sheet.
				needUV[i].Set(uStart + originalUv[i].y * uStep, vStart + originalUv[i].x * vStep);
			}
			else
			{
				needUV[i].Set(uStart + originalUv[i].x * uStep, vStart + originalUv[i].y * vStep);
			}
		}
		filter.sharedMesh.uv = needUV;
	}

	private void Update()
	{
		// lastTime starts at 0, so the first frame change happens once Time.time passes interval.
		if (UnityEngine.Time.time - lastTime > interval)
		{
			ChangeNext();
			lastTime = UnityEngine.Time.time;
		}
	}

	private void CheckTweener()
	{
		if (alphaTweener == null)
		{
			alphaTweener = base.gameObject.AddComponent<TweenMatAlpha>();
		}
		// Shared settings for both directions: fade from 0 to 1 after a 0.2 second delay.
		alphaTweener.from = 0f;
		alphaTweener.to = 1f;
		alphaTweener.delay = 0.2f;
		alphaTweener.duration = 0.4f;
	}

	public void Show()
	{
		CheckTweener();
		base.gameObject.SetActive(value: true);
		alphaTweener.duration = 0.4f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		alphaTweener.Play();
	}

	public void Hide()
	{
		CheckTweener();
		// Hide plays the same tween in reverse with a shorter duration, fading out without
		// deactivating the object.
		alphaTweener.duration = 0.2f;
		alphaTweener.Play(forward: false);
	}
}
