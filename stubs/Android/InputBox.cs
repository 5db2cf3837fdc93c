// Stand-in for the com.lantevan.unityuiplugin.InputBox Android plug-in (not the plug-in): Show asks for text; the host answers with Answer/Cancel.
using UnityEngine;

public static class InputBox {
	static string receiver;

	public static void Show (object activity, string objectName) {
		receiver = objectName;
		Engine.Report("input", "input box open for " + objectName + " (type TEXT to answer)");
	}

	// InputBoxSubmit(text) to the GameObject that opened the box; false when no box is open.
	public static bool Answer (string text) {
		return Close("InputBoxSubmit", text);
	}

	public static bool Cancel () {
		return Close("InputBoxCancel", string.Empty);
	}

	static bool Close (string method, string arg) {
		if (receiver == null) return false;
		UnityPlayer.UnitySendMessage(receiver, method, arg);
		receiver = null;
		return true;
	}
}
