/*
 * Shows the current feature ad from FTBannerAdSource as a centered image, with close and download
 * buttons drawn in each OnGUI pass. Show activates the object, picks up the ad if none is held and
 * counts a showing; Hide only sets a flag, and Update deactivates the object on the next frame. A
 * download tap opens the market link and sets the package's show count to 6, which keeps
 * FTGameAdLoader from choosing it again. Each button raises its own event.
 */
using UnityEngine;
using Lantevan.BannerAd;

[AddComponentMenu ("BannerAd/GameAdShow")]
public class GameAdShow : MonoBehaviour
{
    public Texture2D closeNormal;
    public Texture2D closePress;

    public Texture2D downLoadNormal;
    public Texture2D downLoadPress;


    private Texture2D _displayAds;
    private Lantevan.BannerAd.GUIButton _close;
    private Lantevan.BannerAd.GUIButton _downLoad;

    private string _packageName;
    

    private string _marketLink;
    private string _httpLink;

    public float scale = 1.0f;

    private bool _needHide;
	/// <summary>
	/// When true, every Show call that finds an ad adds one to the package's show count; set it
	/// false to count through AddShowCount instead.
	/// </summary>
	public	bool autoAddShowCount = true;
    void Awake()
    {
        _close = new Lantevan.BannerAd.GUIButton();
        _downLoad = new Lantevan.BannerAd.GUIButton();
        _needHide = false;
    }
	
	/// <summary>
	/// Copies the source's fields once; while an image is already held, Show does not call this
	/// again, so a later SetFeatureAd is not picked up.
	/// </summary>
	private bool RefetchAds ()
	{
		FeatureADSource source = FTBannerAdSource.featureAd;
		if( source != null) {
			_displayAds = source.ad;
			_marketLink = source.marketLink;
			_httpLink = source.httpLink;
			_packageName = source.packageName;
			return true;
		}
		
		return false;
	}
	
    public Texture2D displayAds
    {
        get
        {
            return _displayAds;
        }
    }

    public void Show()
    {
        // Activating runs OnEnable, which marks a hide when no image is held yet; the flag is
        // cleared below once an image is found.
        gameObject.SetActive(true);
		// tyr to refetch ads
		if(_displayAds == null) {
			if(!RefetchAds()) {
				// With no feature ad available, the object is deactivated on the next Update and
				// no showing is counted.
				Hide();
				return;
			}
		}
		
        _needHide = false;
		if(autoAddShowCount) {
        		AddShowCount();
		}
    }
    public void Hide()
    {
        _needHide = true;
    }

    public void AddShowCount()
    {
        FeatureAdShowCountCache.AddShowCount(_packageName);
    }

    void OnDestroy()
    {
		// Writes PlayerPrefs to disk so that show-count changes persist.
		PlayerPrefs.Save ();
    }

    void OnEnable()
    {
        if (_displayAds == null)
        {
            Hide();
        }
    }

    void OnGUI()
    {
        if (_displayAds != null)
        {
            int width = Screen.width;
            int height = Screen.height;

            // Overwrites the public scale each pass so the ad spans 70% of the screen width; e.g.
            // a 600-pixel image on a 1200-wide screen gives scale 1.4, so 840 pixels wide. Both
            // buttons use the same scale.
            scale = (width * 7 / 10.0f) / _displayAds.width;

            int imgWidth = ((int)(_displayAds.width * scale));
            int imgHeight = ((int)(_displayAds.height * scale));

            int closeWidth = ((int)(closeNormal.width * scale));
            int closeHeight = ((int)(closeNormal.height * scale));

            int downloadWidth = ((int)(downLoadNormal.width * scale));
            int downloadHeight = ((int)(downLoadNormal.height * scale));

            GUISupport.DrawTexture(_displayAds, width / 2 - imgWidth / 2, height / 2 - imgHeight / 2
                , imgWidth, imgHeight);
            
            // The close button sits inside the image at its top-right corner.
            if (_close.OnGUI(closeNormal, closePress,
                                width/2 + imgWidth/2 - closeWidth, height/2 - imgHeight/2,
                                closeWidth, closeHeight))
            {
                Hide();
				if(delegateOnClose!=null)
					delegateOnClose();
            }

            // The download button is centered horizontally, with its top a quarter of the image
            // height below the screen center.
            if (_downLoad.OnGUI(downLoadNormal, downLoadPress, width/2 - downloadWidth/2, 
                    height/2 + (int)(imgHeight*0.25F),
                    downloadWidth, downloadHeight))
            {
                Application.OpenURL(_marketLink);
				// A count of 6 is above the loader's limit of five, so this package's feature ad
				// is not chosen for download again.
				FeatureAdShowCountCache.SetShowCount(_packageName,6);
                Hide();

                if (delegateOnDownload != null)
                    delegateOnDownload();
				
				Lantevan.BannerAd.BannerAnalysisUtil.SubmitClickFeature(_packageName);
            }
        }
    }

    void Update()
    {
        if (_needHide)
        {
            // Deactivation waits for Update, outside the OnGUI pass, and the object stays inactive
            // until Show is called again.
            gameObject.SetActive(false);
        }
    }
	
	public event System.Action delegateOnClose;
	
	public event System.Action delegateOnDownload;
}
