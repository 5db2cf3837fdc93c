// Stand-in for the carrier/Alipay billing behind teleOperationPay/alipay (not a payment service): reports the request and answers the "CNPay" object next frame.
using UnityEngine;

public static class Billing {
	public static bool answerPaid;

	public static void Request (string method, string sku) {
		string answer = answerPaid ? "PaySuccess" : "PayFailed";
		Engine.Report("pay", method + " " + sku + " -> " + answer);
		UnityPlayer.UnitySendMessage("CNPay", answer, sku);
	}
}
