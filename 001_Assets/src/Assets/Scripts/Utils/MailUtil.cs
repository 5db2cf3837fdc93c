using System;
using UnityEngine;

public static class MailUtil {
	public const string ADDRESS = "support@studio.example";

	public static void SendMail() {
		Application.OpenURL("mailto:" + ADDRESS + "?subject=" + Uri.EscapeDataString("暗黑风暴 feedback"));
	}
}
