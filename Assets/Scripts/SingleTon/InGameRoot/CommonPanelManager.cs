/*
 * Drives a shared panel that shows either a loading animation or a map background, plus a dialog
 * label with an optional speaker name typed out by a TypewriterEffect. Callers register a click
 * callback and a skip callback. OnClickNext first completes any running typing before the click
 * callback can run, and OnClickSkip fires its callback once. SetBg reads InGameRoot's bgSettor
 * currentData and creates the scene object under mapBg, so that data must be set before SetBg is
 * called.
 */
using UnityEngine;
using System ;

public class CommonPanelManager : MonoBehaviour 
{
    public UILabel label;
    public UILabel labelName;
    public GameObject button;
    public Collider buttonCollider;
    public GameObject loadingAnimationAndBg;
    public GameObject mapBg;
    public Sprite left;
    public Sprite right;
    System.Action clickAction;
    System.Action skipAction;
	public GameObject blueCover;
	public GameObject blackCover;
	public IconControlers iconControlers;
	public IconControlers mapBgIconControllers;
	public GameObject skipbutton;
   
    void Start()
    {
    }
    /// <summary>
    /// Only toggles the object when its hierarchy state differs from the request.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (visible)
        {
            if (!this.gameObject.activeInHierarchy)
            { 
                this.gameObject.SetActive(true);
            }
        }
        else
        {
            if (this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
    public void SetButtonVisible(bool visible)
    {
        button.SetActive(visible);
    }
    public void SetCanClick(bool canClick)
    {
        buttonCollider.enabled = canClick;
    }
    private void Update()
    {
    }
    /// <summary>
    /// Copies the left and right regions from the current background data. It then builds the scene
    /// object for the map type, moves it to the InGameUI layer and places it under mapBg, 10 units
    /// back along z with no rotation.
    /// </summary>
    public void SetBg(MapType type)
    {
        left.SetImageRegion(SingletonMonoBehaviour<InGameRoot>.instance.bgSettor.currentData.regionLeft);
        right.SetImageRegion(SingletonMonoBehaviour<InGameRoot>.instance.bgSettor.currentData.regionRight);
        sceneAdd = SingletonMonoBehaviour<InGameRoot>.instance.bgSettor.CreateSceneObject(type);
        Helper.SetChildLayer(sceneAdd, "InGameUI");
        sceneAdd.transform.parent = mapBg.transform;
        sceneAdd.transform.localPosition = Vector3.back * 10f;
        sceneAdd.transform.localRotation = Quaternion.identity;
    }
    public void ClearText()
    {
        labelName.text = string.Empty;
        label.text = string.Empty;
    }
    public void SetText(string text)
    {
        labelName.text = string.Empty;
        label.text = text;
    }
	public void SetCoverVisible(bool visible)
	{
		bottomObject.SetActive(visible);

	}

    /// <summary>
    /// 根据speaker以及text改变文字
    /// </summary>
    public void SetNameAndText(string name, string text)
    {
        // Pads the dialog line with enough spaces to cover the printed width of the name, which
        // labelName draws on top. For example, a 60-wide name and an 8-wide space give 7.5, so the
        // loop runs for i = 0 to 7 and adds 8 spaces before the colon.
        float nameShowWidth = labelName.font.CalculatePrintedSize(name, true, UIFont.SymbolStyle.None).x * this.labelName.transform.localScale.x;
        float spaceCharWidth = label.font.CalculatePrintedSize(" ", true, UIFont.SymbolStyle.None).x * this.label.transform.localScale.x;
        float charWidthNum = nameShowWidth / spaceCharWidth;
        string spaceText = string.Empty;
        for (int i = 0; i < charWidthNum; i++)
        {
            spaceText += " ";
        }
        SetTextWithType(spaceText + ":" + text);
        SetNameText(name);
    }
    public void SetNameText(string text)
    {
        labelName.text = text;
    }
    TypewriterEffect typeWriter;
    /// <summary>
    /// Destroys any previous typing component and attaches a new one, so typing restarts on the new
    /// text at TalkManager.typeSpeed. The top-left pivot keeps the text anchored as it grows.
    /// </summary>
    public void SetTextWithType(string text)
    {
        labelName.text = string.Empty;
        label.gameObject.SetActive(true);
        if (typeWriter != null)
        {
            Destroy(typeWriter);
        }
        label.text = text;
        label.pivot = UIWidget.Pivot.TopLeft;
        typeWriter = label.gameObject.AddComponent<TypewriterEffect>();
        typeWriter.charsPerSecond = TalkManager.typeSpeed;
    }

	public void ShowMapBg()
	{
		Debug.Log("Show Bg false");
		loadingAnimationAndBg.SetActive(false);
		mapBg.SetActive(true);
	}

	public void ShowLoadingCircle()
	{
		Debug.Log("Show Bg true");
		loadingAnimationAndBg.SetActive(true);
		mapBg.SetActive(false);
		iconControlers.Show();
	}

	public void ShowCircleOnMapBg()
	{
		mapBgIconControllers.gameObject.SetActive(true);
		mapBgIconControllers.Show();
	}

	public void ShowCover()
	{
		bottomObject.SetActive(true);
	}

	public void ShowButton()
	{
		button.SetActive(true);
	}

	public void DismissLoadingIcon1()
	{
		mapBgIconControllers.gameObject.SetActive(false);
	}


	public bool IsBgLoaded;
    public void ShowLoadingAnimationAndBg()
    {
        // IsBgLoaded chooses between the loading animation with its icons and the already loaded
        // map background.
        if (!IsBgLoaded)
        {
            Debug.Log("Show Bg true");
            loadingAnimationAndBg.SetActive(true);
            mapBg.SetActive(false);
			iconControlers.Show();
            
            
        }
        else
        {
            loadingAnimationAndBg.SetActive(false);
            mapBg.SetActive(true);
        }
    }
    GameObject sceneAdd;
    public GameObject bottomObject;
    public void HideAllItem()
    { 
        Debug.Log("Show Bg false");
        loadingAnimationAndBg.SetActive(false);
        mapBg.SetActive(false);
        SetCoverVisible(false);
		mapBgIconControllers.gameObject.SetActive(false);
        bottomObject.SetActive(false);
		button.SetActive(false);
    }
    public void SetClickListener(System.Action act)
    {
        clickAction = act;
    }
    public void SetSkipAction(System.Action action)
    {
        skipAction = action;
    }
    void OnClickSkip()
    {
        AudioManager.INSTANCE.Play("blue_btn");
        // The skip callback is cleared after it runs, so repeated clicks call it at most once per
        // SetSkipAction.
        if (skipAction != null)
        {
            skipAction();
        }
        skipAction = null;
       
    }
    void OnClickNext()
    {
        AudioManager.INSTANCE.Play("blue_btn");
		// While a typing component is still referenced, a click completes the text instead of
		// calling the click callback.
		if (typeWriter != null)
		{
			typeWriter.Finish();
		}
		else
		{
	        if (clickAction != null)
	        {
	            clickAction();
	        }
		}
    }
}
