/*
 * Runs the feature and banner ad loader against a local GameServer and checks the global ad
 * settings, the images it downloads and caches, the show counts and what the menu draws. The
 * constructor gives each test a fresh game state and points GAME_AD_CACHE at a cache folder under
 * a temp directory. Serve starts the server and publishes its address in GAME_SERVER. Dispose
 * stops the server, removes every installed package except the player's own and deletes the temp
 * tree. Loading is asynchronous, so tests step the engine through RunUntil until a done flag
 * flips.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

// Feature and banner ads from the ad server stand-in.
public class AdTests : IDisposable {
	const string Zombie = "com.lantevan.zombiecity", Tower = "com.lantevan.towerdefense", Sniper = "com.lantevan.sniperking";
	GameServer server;
	/// <summary>
	/// This is static, so every test in the class uses the same path, and Dispose deletes the whole
	/// tree after each test.
	/// </summary>
	static readonly string dir = Path.Combine(Path.GetTempPath(), "adtest-" + Guid.NewGuid().ToString("N"));
	readonly string cache = Path.Combine(dir, "cache");

	public AdTests() {
		TestGame.Reset();
		// The cache location is set before EnsureFolder is called, so keep this order.
		Environment.SetEnvironmentVariable("GAME_AD_CACHE", cache);
		GameAdCache.EnsureFolder();
	}

	/// <summary>
	/// Start(0) returns the port the server listens on, and the address built from it is what the
	/// ad code connects to.
	/// </summary>
	void Serve(string dataDir = null) {
		server = new GameServer(dataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + server.Start(0));
	}

	public void Dispose() {
		if(server != null) server.Stop();
		// Tests add packages to the shared installed list, and clearing them keeps an installed
		// package from filtering ads out in later tests.
		PackageManager.installed.RemoveAll(p => p != UnityPlayer.packageName);
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Polls at most 1000 times with a 5 ms sleep each time, then asserts the flag, so a stuck load
	/// fails instead of hanging.
	/// </summary>
	static void RunUntil(Func<bool> done) {
		for(int i = 0; i < 1000 && !done(); i++) {
			Engine.Step();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	static void LoadAds() {
		FTGameAdLoader.StartLoad();
		RunUntil(() => FTGameAdLoader.isDone);
	}

	/// <summary>
	/// Writes only a short header with the width and height in single bytes, so sizes must stay
	/// within 0 to 255; the loader reads these back as the texture size, as the width of 3 asserted
	/// below shows.
	/// </summary>
	static void Png(string path, int width, int height) {
		byte[] d = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, (byte)width, 0, 0, 0, (byte)height };
		File.WriteAllBytes(path, d);
	}

	[Fact]
	public void MenuStartShowsTheFeatureAdThatClosesAndOpensTheMarket() {
		Serve();
		int icons = FTBannerAdSource.icons.Count;
		// a device whose locale writes decimals with a comma still reads the server's dot decimals
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is swapped only for the menu start and restored once the feature ad is
		// drawn, so the asserts below run under the previous culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		TestGame.StartMenu();
		RunUntil(() => GUI.drawn.Exists(d => d.EndsWith(" 800x480")));
		CultureInfo.CurrentCulture = culture;
		Assert.Contains("DrawTexture (144,119,672,403)  800x480", GUI.drawn);
		Assert.Equal("a1530000000000a", FTAdGlobalSetting.admobID);
		Assert.Equal(0.6f, FTAdGlobalSetting.sponsorPer);
		Assert.Equal("sod_gift_2014", FTAdGlobalSetting.customPayload);
		Assert.Equal(0.2f, FTAdGlobalSetting.applovinPer);
		Assert.Equal("vungle:10", FTAdGlobalSetting.videoWeight);
		Assert.Equal(Zombie, FTBannerAdSource.featureAd.packageName);
		Assert.True(File.Exists(cache + "/" + Zombie + "_LANDSCAPE.jpg"));
		// Sorting by descending name gives zombiecity_banner before towerdefense_icon, whatever
		// order GetFiles returns.
		Assert.Equal(new[] { "zombiecity_banner.png", "towerdefense_icon.png" }, Directory.GetFiles(cache + "/icon").Select(Path.GetFileName).OrderByDescending(n => n));
		// Skip(icons) compares only the icons added by this load, because the list already held
		// icons before it.
		Assert.Equal(new[] { "480x75 True", "114x114 False" }, FTBannerAdSource.icons.Skip(icons).Select(s => s.icon.width + "x" + s.icon.height + " " + s.isBannerBar));
		Assert.Equal(1, FeatureAdShowCountCache.GetShowCount(Zombie));
		TestGame.Do("tap 780 135", "wait 0.1");
		GameObject ad = TestGame.Find("Ads/GameAdShow");
		Assert.False(ad.activeSelf);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("url:"));
		// The close tap hid the ad without logging a URL, and Show brings it back so the next tap
		// can test the market path.
		ad.GetComponent<GameAdShow>().Show();
		TestGame.Do("tap 480 450", "wait 0.1");
		Assert.False(ad.activeSelf);
		Assert.Contains("url: market://details?id=" + Zombie, Engine.log);
		Assert.Equal(6, FeatureAdShowCountCache.GetShowCount(Zombie));
		TestGame.NoExceptions();
	}

	[Fact]
	public void LoaderDropsInstalledAndShownAdsAndReusesCache() {
		Serve();
		PackageManager.installed.Add(Tower);
		// A show count of 5 removes Zombie as the feature candidate, and Tower is installed, so
		// Sniper becomes the feature ad.
		FeatureAdShowCountCache.SetShowCount(Zombie, 5);
		// These pre-written files are reused rather than downloaded, which the widths 3 and 5
		// asserted below prove.
		Png(cache + "/" + Sniper + "_LANDSCAPE.jpg", 3, 2);
		Png(cache + "/icon/zombiecity_banner.png", 5, 4);
		int icons = FTBannerAdSource.icons.Count;
		LoadAds();
		Assert.Equal(Sniper, FTBannerAdSource.featureAd.packageName);
		Assert.Equal(3, FTBannerAdSource.featureAd.ad.width);
		Assert.Equal(new[] { Zombie + " 5", Sniper + " 114" }, FTBannerAdSource.icons.Skip(icons).Select(s => s.packageName + " " + s.icon.width));
		Assert.True(File.Exists(cache + "/icon/sniperking_icon.png"));
		// Tower is installed, so its icon is never fetched.
		Assert.False(File.Exists(cache + "/icon/towerdefense_icon.png"));
	}

	[Fact]
	public void NamesEscapingTheCacheAreRejected() {
		string data = Path.Combine(dir, "server");
		Directory.CreateDirectory(data);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "images.txt"), Path.Combine(data, "images.txt"));
		// Both the package name and the banner file name contain "..", and each must be refused
		// before anything is written outside the cache.
		File.WriteAllText(Path.Combine(data, "ads.json"), "[{\"packageName\":\"../escape\",\"marketLink\":\"m\",\"httpLink\":\"h\","
			+ "\"bannerLink\":\"http://ads.example/ads-server/img/..\",\"iconLink\":\"\","
			+ "\"featureHLink\":\"http://ads.example/ads-server/img/zombiecity_h.png\",\"featureSLink\":\"http://ads.example/ads-server/img/zombiecity_s.png\"}]");
		Serve(data);
		int icons = FTBannerAdSource.icons.Count;
		LoadAds();
		Assert.Contains("log: Error: Invalid feature ad package name: ../escape", Engine.log);
		Assert.Contains("log: Error: Invalid icon file name: ..", Engine.log);
		Assert.False(File.Exists(Path.Combine(dir, "escape_LANDSCAPE.jpg")));
		// The null-conditional operator is needed because featureAd can be null once the only ad
		// is rejected.
		Assert.NotEqual("../escape", FTBannerAdSource.featureAd?.packageName);
		Assert.Equal(icons, FTBannerAdSource.icons.Count);
	}

	[Fact]
	public void WithoutServerSettingsAndAdsReportAndFinish() {
		// No server is started here, yet both loaders must still reach done and log their errors.
		FTAdGlobalSetting.LoadSetting();
		RunUntil(() => FTAdGlobalSetting.isDone);
		Assert.Contains("log: network unreachable", Engine.log);
		LoadAds();
		Assert.Contains("log: Error: can't get adInfo from server", Engine.log);
	}
}
