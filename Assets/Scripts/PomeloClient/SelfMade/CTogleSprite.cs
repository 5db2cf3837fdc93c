using UnityEngine;

public class CTogleSprite : MonoBehaviour {
	public UISprite onSprite;
	public UISprite offSprite;

	/// <summary>
	/// Exactly one of the two sprites is left active after any call.
	/// </summary>
	public void SetStatus(bool isOn)
	{
		if (isOn)
		{
			onSprite.gameObject.SetActive(true);
			offSprite.gameObject.SetActive(false);
		}
		else
		{
			onSprite.gameObject.SetActive(false);
			offSprite.gameObject.SetActive(true);
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
