/*
 * Opens the device's mail handler through a mailto link with a fixed recipient and a URL-escaped
 * subject.
 */
using System;
using UnityEngine;

public static class MailUtil {
	public static void SendMail() {
		Application.OpenURL("mailto:support@studio.example?subject=" + Uri.EscapeDataString("暗黑风暴 feedback"));
	}
}
