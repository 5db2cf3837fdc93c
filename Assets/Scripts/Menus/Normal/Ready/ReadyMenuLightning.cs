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
		needUV = filter.sharedMesh.uv;
		originalUv = new UnityEngine.Vector2[needUV.Length];
		for (int i = 0; i < needUV.Length; i++)
		{
			originalUv[i] = needUV[i];
		}
		UnityEngine.Mesh mesh = new UnityEngine.Mesh();
		UnityEngine.Mesh sharedMesh = filter.sharedMesh;
		UnityEngine.Vector3[] array = new UnityEngine.Vector3[sharedMesh.vertices.Length];
		UnityEngine.Vector2[] array2 = new UnityEngine.Vector2[sharedMesh.uv.Length];
		int[] array3 = new int[sharedMesh.triangles.Length];
		originalColor = sharedMesh.colors;
		for (int j = 0; j < array.Length; j++)
		{
			array[j] = sharedMesh.vertices[j];
		}
		for (int k = 0; k < array2.Length; k++)
		{
			array2[k] = sharedMesh.uv[k];
		}
		for (int l = 0; l < array3.Length; l++)
		{
			array3[l] = sharedMesh.triangles[l];
		}
		mesh.vertices = array;
		mesh.uv = array2;
		mesh.triangles = array3;
		mesh.colors = originalColor;
		filter.mesh = mesh;
		ChangeUV(1, 0);
	}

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
		float num = 1f / (1f * (float)width);
		float num2 = -1f / (1f * (float)height);
		int num3 = filter.sharedMesh.vertices.Length;
		float num4 = (float)x * num;
		float num5 = 1f + (float)y * num2;
		for (int i = 0; i < num3; i++)
		{
			if (isVertical)
			{
				needUV[i].Set(num4 + originalUv[i].y * num, num5 + originalUv[i].x * num2);
			}
			else
			{
				needUV[i].Set(num4 + originalUv[i].x * num, num5 + originalUv[i].y * num2);
			}
		}
		filter.sharedMesh.uv = needUV;
	}

	private void Update()
	{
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
		alphaTweener.duration = 0.2f;
		alphaTweener.Play(forward: false);
	}
}
