// Stand-in for the Android side of com.unity3d.player.UnityPlayer (not Unity's player): currentActivity, runOnUiThread on a thread of its own, and UnitySendMessage, delivered on the next frame.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class UnityPlayer {
	public static string packageName = "com.lantevan.sod";
	public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

	public static void UnitySendMessage (string objectName, string methodName, string arg) {
		UnityPlayerMessages.Post(objectName, methodName, arg);
	}
}

public class UnityPlayerActivity {
	public string getPackageName () { return UnityPlayer.packageName; }
	public void runOnUiThread (AndroidJavaRunnable runnable) {
		Exception error = null;
		Thread ui = new Thread(() => {
			UnityEngine.Object.offMainThread = true;
			try { runnable(); } catch (Exception e) { error = e; }
		});
		ui.Start();
		// Join makes the caller wait until the runnable has finished, unlike Android's
		// runOnUiThread, which, called from a thread other than the UI thread, posts the runnable
		// and returns at once.
		ui.Join();
		if (error != null) Debug.LogException(error);
	}
	public PackageManager getPackageManager () { return PackageManager.instance; }
	public void teleOperationPay (string sku) { Billing.Request("teleOperationPay", sku); }
	public void alipay (string sku) { Billing.Request("alipay", sku); }
}

// The hidden object that hands queued UnitySendMessage calls to their GameObjects one frame later.
public class UnityPlayerMessages : MonoBehaviour {
	struct Message { public int frame; public string objectName, methodName, arg; }

	static UnityPlayerMessages instance;
	static readonly List<Message> queue = new List<Message>();

	internal static void Post (string objectName, string methodName, string arg) {
		if (instance == null) {
			queue.Clear();
			GameObject go = new GameObject("UnityPlayer");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<UnityPlayerMessages>();
		}
		queue.Add(new Message { frame = Engine.frameCount, objectName = objectName, methodName = methodName, arg = arg });
	}

	void Update () {
		List<Message> due = queue.FindAll(m => m.frame < Engine.frameCount);
		queue.RemoveAll(m => m.frame < Engine.frameCount);
		foreach (Message m in due) {
			GameObject target = GameObject.Find(m.objectName);
			if (target == null) Engine.Report("android", "UnitySendMessage: no GameObject " + m.objectName + " for " + m.methodName);
			else target.SendMessage(m.methodName, m.arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
