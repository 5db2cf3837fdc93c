// Stand-in for the com.lantevan.unityuiplugin.InputBox Android plug-in (not the plug-in): Show asks for text; the host answers with Answer.
using UnityEngine;

public static class InputBox {
	static string receiver;

	public static void Show (object activity, string objectName) {
		receiver = objectName;
		Engine.Report("input", "input box open for " + objectName + " (type TEXT to answer)");
	}

	public static void Answer (string text) {
		if (receiver == null) return;
		UnityPlayer.UnitySendMessage(receiver, "InputBoxSubmit", text);
		receiver = null;
	}
}
