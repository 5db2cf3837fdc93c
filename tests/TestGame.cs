using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a fresh PlayerPrefs file, and drives it with the host's commands.
public static class TestGame {
	public static string prefsFile;

	public static void Reset() {
		Engine.echo = false;
		Engine.Reset();
		Billing.answerPaid = false;
		prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", prefsFile);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "Data"));
		PlayerPrefs.Reload();
		string adCache = Path.Combine(Path.GetTempPath(), "adcache-" + Environment.ProcessId);
		if(Directory.Exists(adCache)) Directory.Delete(adCache, true);
		Environment.SetEnvironmentVariable("GAME_AD_CACHE", adCache);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		GameAdCache.EnsureFolder();
		NewRun();
	}

	// What a new process starts with: the game's static state back to its first values, the profile from the prefs file.
	public static void NewRun() {
		Menu.ResetState();
		Constants.FIRSTPURCHASE_SHOWN = false;
		Constants.WEAPONMENU_FROM_READY = false;
		Constants.MERCENARY_CHECKED_INDEX = 0;
		Constants.isNewDay = false;
		typeof(CPaymentUtil).GetField("lastPayTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -5f);
		typeof(FTBannerAdSource).GetField("_featureAdSrc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(CBundleResourcesManager).GetField("_INSTANT", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Profile.Load();
		StageDataManager.Load();
	}

	// A player who has played before: tutorial done, already logged in today.
	public static void Returning(int cash = 1000, int gold = 5) {
		PlayerPrefs.SetInt("isDateStored", 1);
		PlayerPrefs.SetString("lastDate", DateTime.Now.ToString());
		PlayerPrefs.SetInt("isTutorial", 0);
		PlayerPrefs.SetInt("turorialIndex", 99);
		PlayerPrefs.SetInt("cash", cash);
		PlayerPrefs.SetInt("gold", gold);
		Profile.Load();
	}

	// The game's start: the profile is read from the prefs file as the first use in a new process reads it.
	public static void StartMenu() {
		Profile.Load();
		Scenes.Register();
		Application.LoadLevel(Scenes.MENU);
		Engine.Step();
		Engine.Run(2f);
	}

	public static void Do(params string[] commands) {
		foreach(string c in commands) {
			string error = Program.Run(c);
			Assert.True(error == null, c + ": " + error);
		}
	}

	public static GameObject Find(string path) {
		GameObject go = Program.Find(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}

	public static bool Shown(string path) {
		return Find(path).activeInHierarchy;
	}

	public static string Label(string path) {
		return Find(path).GetComponent<UILabel>().text;
	}

	public static bool Logged(string text) {
		return Engine.log.Any(l => l.Contains(text));
	}

	public static void NoExceptions() {
		string e = Engine.log.FirstOrDefault(l => l.Contains("Exception"));
		Assert.True(e == null, e);
	}
}
