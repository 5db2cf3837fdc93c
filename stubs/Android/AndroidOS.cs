// Stand-in for the Android OS classes the game reaches through AndroidJavaClass/Object (not Android): java.util.Locale, android.os.Build.VERSION, the package manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JavaLocale {
	public static JavaLocale getDefault () { return new JavaLocale(); }

	public string getCountry () {
		string name = CultureInfo.CurrentCulture.Name;
		return name.Contains("-") ? new RegionInfo(name).TwoLetterISORegionName : string.Empty;
	}
}

public static class BuildVersion {
	/// <summary>
	/// Fixed at 19 in this stub, whereas on a device Build.VERSION.SDK_INT is the running system's
	/// API level.
	/// </summary>
	public static int SDK_INT = 19;
}

public class PackageManager {
	internal static readonly PackageManager instance = new PackageManager();
	public static readonly List<string> installed = new List<string>((UnityPlayer.packageName + "," + Environment.GetEnvironmentVariable("ANDROID_INSTALLED")).Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries));

	public PackageInfo getPackageInfo (string packageName, int flags) {
		if (!installed.Contains(packageName)) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + packageName);
		return new PackageInfo();
	}
}

public class PackageInfo {
}
