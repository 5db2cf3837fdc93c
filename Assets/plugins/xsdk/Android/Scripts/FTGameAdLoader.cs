/*
 * Fetches this app's ad list from the server and drops games that are already installed. It then
 * loads at most one feature-ad image and up to two banner or icon images, taking each from the
 * disk cache when present or otherwise from its link, and publishes them into FTBannerAdSource.
 * StartLoad builds the request from platform info and runs RoutineLoad on FTTransportRunner.
 * isDone goes false at the start and true when the routine finishes or gives up, or earlier if a
 * timeout was passed. Downloaded images are written into the GameAdCache folders only after a path
 * check confirms they stay inside them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lantevan.Transport;
using Lantevan.BannerAd;

public static class FTGameAdLoader
{
	
	private static bool _isPortrait;
	
	private static bool _isDone;

    static FTGameAdLoader()
    {
        _isDone = true;
        _isPortrait = false;
		_isDone = true;
    }
	
	private static void Log(string message)
	{
	}
	
	/// <summary>
	/// Resolves both paths to absolute form and requires the path to lie strictly below the folder.
	/// The added trailing separator stops a sibling such as "icon2/x" matching "icon", and an equal
	/// path or any resolution error returns false. E.g. icon root plus "../x.png" resolves into the
	/// parent folder and is rejected.
	/// </summary>
	private static bool IsInsideFolder(string path, string folder)
	{
		try {
			string fullFolder = System.IO.Path.GetFullPath(folder);
			if (!fullFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				fullFolder += System.IO.Path.DirectorySeparatorChar;
			string fullPath = System.IO.Path.GetFullPath(path);
			return fullPath.Length > fullFolder.Length && fullPath.StartsWith(fullFolder, System.StringComparison.Ordinal);
		} catch (System.Exception) {
			return false;
		}
	}
	
	/// <summary>
	/// Resets isDone and runs the load on FTTransportRunner, returning its Coroutine so a caller
	/// can yield on it.
	/// </summary>
	public static Coroutine StartLoad( BannerAdRemote remote)
	{
		_isDone = false;
		return FTTransportRunner.RunCoroutine (RoutineLoad( remote) );
	}
	
	/// <summary>
	/// Sets isDone after the delay even if loading is still running, so waiting code is held no
	/// longer than the timeout; the load itself carries on.
	/// </summary>
	private static IEnumerator RoutineMarkDoneDelay(int delay)
	{
		yield return new WaitForSeconds (delay);
		_isDone = true;
	}
	
	public static Coroutine StartLoad (int timeout=0)
	{
		// A timeout of zero or less sets no deadline.
		if (timeout > 0) {
			FTTransportRunner.RunCoroutine(RoutineMarkDoneDelay(timeout));
		}
		BannerAdRemote remote = null;
		try {
			string packageName = FTBannerPlatformUtil.packageName;
			string country = FTBannerPlatformUtil.country;
			string language = FTBannerPlatformUtil.language;
			int os = 0;
			os = AndroidSystem.osVersion;
			string deviceId =string.Empty;
			string gid = string.Empty;
			// Device id and gid are sent empty. Any exception while reading platform info is
			// logged and no load starts: the method returns null and does not reset isDone.
			remote = BannerAdRemote.Create (packageName, country, language, gid,deviceId, os);
		}  catch (System.Exception ex) {
			Debug.LogException (ex);
			return null;
		}
		return StartLoad (remote);
	}

    public static bool isDone
    {
        get
        {
            return _isDone;
        }
    }

	private static IEnumerator RoutineLoad(BannerAdRemote remote)
	{
        Log("Start Load Ad from server");
		
		_isDone = false;
		AdsPackage adsPackage = null;
		
		// Waits for the request to finish, then reads the result from AdsTransport.ad; a null
		// result ends the load with isDone set.
		yield return AdsTransport.StartGetGameBannerAds( remote );
		adsPackage = AdsTransport.ad;
		
		if(adsPackage == null)
		{
            Debug.LogError("can't get adInfo from server");
			_isDone = true;
			yield break;
		}
		
		Log ("Get AdInfo From Server Success");
		
        List<GameAdBanner> uninstalledList = FilterGameAdListIfInstalled(adsPackage.ads);

        // The feature ad loads first, then the banners; DownLoadFeatureAd returns null when no
        // feature ad qualifies, and yielding null only waits one frame.
        yield return DownLoadFeatureAd(uninstalledList);
        yield return FTTransportRunner.RunCoroutine(RoutineLoadBannerAd(uninstalledList));
        
		_isDone = true;
	}
	
	// 过滤已经安装的游戏，返回除去过滤部分的剩余列表
	private static List<GameAdBanner> FilterGameAdListIfInstalled(List<GameAdBanner> adsListFromServer)
	{
		// Keeps server order, checking each package through FTBannerPlatformUtil.isInstalled.
		List<GameAdBanner> uninstalledList = new List<GameAdBanner>();
		foreach(GameAdBanner ad in adsListFromServer)
		{
			if( !FTBannerPlatformUtil.isInstalled( ad.packageName ) ) {
				uninstalledList.Add(ad);
			}
		}
		return uninstalledList;
	}
	
	/// <summary>
	/// Walks the list in order and stops after two entries are processed; failed downloads count
	/// toward the two, but entries rejected by the path check are skipped and do not count.
	/// </summary>
	private static IEnumerator RoutineLoadBannerAd(List<GameAdBanner> uninstalledList)
	{
        int currentAdCount = 0;
		foreach(GameAdBanner ad in uninstalledList )
		{
			string bannerLink = ad.bannerLink;
			string iconLink = ad.iconLink;
			
			string fileName = null;
			
			bool isBannerBar = false;
			
			// A banner link takes priority over the icon link. The cache file name is the text
			// after the last "/", e.g. ".../img/a.png" gives "a.png", or the whole link if it has
			// no "/".
			if( !string.IsNullOrEmpty( bannerLink ) ){
				fileName = bannerLink.Substring( bannerLink.LastIndexOf ("/") + 1);
				isBannerBar = true;
			}
			else{
				fileName = iconLink.Substring( iconLink.LastIndexOf ("/") + 1);
				isBannerBar = false;
			}
			
			// Rejects file names that would resolve outside the icon folder, such as ones with
			// ".." segments.
			if(!IsInsideFolder(GameAdCache.CACHE_ICON_ROOT + fileName, GameAdCache.CACHE_ICON_ROOT)) {
				Debug.LogError("Invalid icon file name: " + fileName);
				continue;
			}
			
			if(GameAdCache.ExistIcon( fileName )) {
				//rebuild
				WWW www = new WWW("file://" + GameAdCache.CACHE_ICON_ROOT + fileName);
				// Polls once per frame until the request completes.
				while(!www.isDone)
					yield return null;
				
				if(www.error!=null) {
					Debug.LogError( www.error );
				}
				else 
				{
                    FTBannerAdSource.AddBannerAds(new BannerAdSource(www.texture,
                                                                ad.marketLink,
                                                                ad.httpLink,
                                                                ad.packageName,
                                                                ad.desc,
                                                                ad.gameName,
                                                                isBannerBar));
				}
				// Disposed whether or not the request failed, after its texture has been handed
				// on.
				www.Dispose();
			}
			else
			{
				WWW www = new WWW( isBannerBar?bannerLink:iconLink );
				while(!www.isDone)
					yield return null;
				
				if(www.error!=null) {
					Debug.LogError( www.error );
				}
				else 
				{
	                FTBannerAdSource.AddBannerAds(new BannerAdSource(www.texture,
	                                                                ad.marketLink,
	                                                                ad.httpLink,
	                                                                ad.packageName,
	                                                                ad.desc,
	                                                                ad.gameName,
	                                                                isBannerBar));
					// Bytes are cached only after a successful download; an exception from the
					// write ends this coroutine before the remaining entries.
					System.IO.File.WriteAllBytes(GameAdCache.CACHE_ICON_ROOT + fileName,www.bytes);
				}
				www.Dispose();
			}
            // next one
            currentAdCount ++;
            if (currentAdCount >= 2)
            {
                break;
            }
        }
    }

	/// <summary>
	/// Returns the first entry in list order that has both a portrait and a landscape image link
	/// and has been shown fewer than five times, or null if there is none.
	/// </summary>
	private static GameAdBanner GetFeatureAdForDownload(List<GameAdBanner> uninstalledGameAdList)
	{
        // filter adInfo that has no feature ad url
        GameAdBanner current = null;
        foreach (GameAdBanner ad in uninstalledGameAdList)
        {
            if (string.IsNullOrEmpty(ad.featureHLink) || string.IsNullOrEmpty(ad.featureSLink))
                continue;
            int count = FeatureAdShowCountCache.GetShowCount(ad.packageName); // count
			// GameAdShow sets the count to 6 after a download tap, so that package is never picked
			// here again.
			if (  count < 5) {
                current = ad;
                break;
            }
        }
		return current;
	}

    private static Coroutine DownLoadFeatureAd(List<GameAdBanner> uninstalledList)
    {
        GameAdBanner current = GetFeatureAdForDownload(uninstalledList);
        if(current!=null)
        {
            Log ("Get Current Featured Ad info:" + current.packageName);
            return FTTransportRunner.RunCoroutine(LoadImagesFromServerOrCache(current));
        }
		Log ("No Current Feature ad");
		return null;
    }

	private static IEnumerator LoadImagesFromServerOrCache( GameAdBanner ad)
	{
        Log("Start download Image from server");

		string rootName = GameAdCache.CACHE_ROOT;
		
		bool isPortrait = FTAdGlobalSetting.isPortrait;
		
		// The cache file is named from the package plus a portrait or landscape suffix, chosen by
		// the design size at load time.
		string savePath = GameADContacts.GenerateSavePathBy( ad.packageName, isPortrait);
		
		// A package name that would resolve outside the cache root ends the routine without
		// setting a feature ad.
		if (!IsInsideFolder(savePath, rootName))
		{
			Debug.LogError("Invalid feature ad package name: " + ad.packageName);
			yield break;
		}
		
        bool isOnDisk = false;

        try
        {
			if(System.IO.File.Exists( savePath ))
            {
				Log("Image has existed in disk,no need to download");
                isOnDisk = true;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.StackTrace);
            yield break;
        }
        
        if (isOnDisk) {
			WWW wwwDisk = new WWW("file://" + savePath);
			yield return wwwDisk;
			if(wwwDisk.error!=null){
                Log(wwwDisk.error);
            }
			else{
                FTBannerAdSource.SetFeatureAd(wwwDisk.texture, ad.marketLink, ad.httpLink, ad.packageName);
            }
			yield break;
		}
		
		// Downloads only the image that matches the orientation; the other one is not fetched.
		string url = isPortrait?ad.featureSLink:ad.featureHLink;
		WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
		if( www.error != null ) {
            Log(www.error);
            Log("Can't download image from:" + url);
			yield break;
		}
        // save to disk
        try
        {
            // Published before the write, so a failed write still leaves the feature ad in memory
            // but uncached, and the next load downloads it again.
            FTBannerAdSource.SetFeatureAd(www.texture, ad.marketLink, ad.httpLink, ad.packageName);
			System.IO.File.WriteAllBytes (savePath, www.bytes);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.StackTrace);
        }
    }
}
