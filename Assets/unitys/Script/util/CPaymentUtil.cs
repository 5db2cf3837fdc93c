/*
 * Routes in-app purchases through the Android activity. Pay turns a CPAYIndex into a product code
 * and calls teleOperationPay on the current activity, and the public handlers that take a string
 * apply the outcome to the game. The handlers act on curretnPayItem, the index stored by the most
 * recent Pay, so only one purchase is tracked at a time. PaySuccess also runs paySuccessEnd once
 * and then clears it.
 */
using System;
using UnityEngine;

public class CPaymentUtil : MonoBehaviour {
	
	public static Action<String> initComplete;
	public static Action<String> payCancel;
	public static Action<String> payFailed;
	public static Action<String> paySuccess;
	
	public static CPaymentUtil INSTANCE; 
	
	public static AndroidJavaObject _plugin;
	/// <summary>
	/// Fetched lazily from UnityPlayer.currentActivity on first use and reused afterwards, so it
	/// needs the Android player.
	/// </summary>
	public static AndroidJavaObject plugin { 
		get {  
			if (_plugin == null) {  
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
				_plugin = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");  
			}  
			return _plugin;  
		} 
	}
	
	void Awake(){
		Debug.Log("Awake");
		name = "CNPay";	
		INSTANCE = this;

		

		
	}
	public static CPAYIndex curretnPayItem;

	/// <summary>
	/// Starts at -5, so the first Pay always passes the 0.5 s gap check.
	/// </summary>
	private static float lastPayTime = -5f;
	/// <summary>
	/// Calls within 0.5 s of the last sent request are dropped, but curretnPayItem is still
	/// overwritten. A Pay at 10.0 and another at 10.3 send only the first product code, while the
	/// result handlers then act on the second index.
	/// </summary>
	public static void Pay(CPAYIndex index){
		curretnPayItem = index;
		if (Time.time - lastPayTime > 0.5f) {
			// The enum's integer value indexes strings directly.
			TeleOperationPay (strings [(int)index]);
			lastPayTime = Time.time;
		}
	}

	public static bool isPayBig = true;
	
	public void InitComplete(String msg){
		Debug.Log("init " + msg);
		if (initComplete != null) {
			initComplete (msg);		
		}
	}

	public static Action paySuccessEnd;

	private static string[] strings = 
	{
		
		"ft_sod_g_1",//1
		"ft_sod_g_2",//2
		"ft_sod_g_3",//3
		"ft_sod_g_4",//4
		
		"ft_sod_c_1",//5
		"ft_sod_c_2",//6
		"ft_sod_c_3",//7
		"ft_sod_c_4",//8
		
		"ft_sod_gift_1",//9
		"ft_sod_gift_2",//10
		"ft_sod_gift_3",//11
		
		"ft_sod_revive",//12
		
		"ft_sod_grenad_3",//13
		
		"ft_sod_blood_3"//14


		
	} ;
	
	public void PaySuccess(String s){
		Debug.Log("PaySuccess!!:" + s);
		switch (curretnPayItem) {
		case CPAYIndex.BuyGrenadeInGame:
			Profile.grenadeNum += 3;
			Profile.UpdateAddition();
			InGameRoot.instance.inGameUI.topbar.SetBloodGrenadeInfo();
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.BuyBloodInGame:
			Profile.bloodboxNum += 3; 
			Profile.UpdateAddition();
			InGameRoot.instance.inGameUI.topbar.SetBloodGrenadeInfo();
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.ReviveInGame:
			InGameRoot.instance.inGameUI.successFail.DoRevive();	
			break;
		case CPAYIndex.GiftBox1:
		case CPAYIndex.GiftBox2:
		case CPAYIndex.GiftBox3:
			// Any exception from resuming is swallowed, so GiftBox still receives the success.
			try{
				InGameRoot.instance.levelManager.DoResume();
			}catch(Exception e){
			}
			GiftBox.INSTANCE.PaySuccess();
			break;
		}
		// paySuccessEnd is one-shot and is cleared after it runs. The cancel and failure handlers
		// neither run nor clear it, so it waits for the next success.
		if (paySuccessEnd != null) {
			paySuccessEnd();
			paySuccessEnd = null;
		}
	}
	public void PayCancel(String s){
		Debug.Log("PayFailed!!:" + s);
		switch (curretnPayItem) {
		case CPAYIndex.BuyGrenadeInGame:
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.BuyBloodInGame:
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.ReviveInGame:
			InGameRoot.instance.inGameUI.successFail.CancelRevive();	
			break;
		case CPAYIndex.GiftBox1:
		case CPAYIndex.GiftBox2:
		case CPAYIndex.GiftBox3:
			try{
				InGameRoot.instance.levelManager.DoResume();
			}catch(Exception e){
			}
			GiftBox.INSTANCE.OnClickCancel();
			break;
		}
	}
	
	public void PayFailed(String s){
		Debug.Log("PayFailed!!:" + s);
		switch (curretnPayItem) {
		case CPAYIndex.BuyGrenadeInGame:
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.BuyBloodInGame:
			InGameRoot.instance.levelManager.DoResume();
			break;
		case CPAYIndex.ReviveInGame:
			InGameRoot.instance.inGameUI.successFail.CancelRevive();	
			break;
		case CPAYIndex.GiftBox1:
		case CPAYIndex.GiftBox2:
		case CPAYIndex.GiftBox3:
			try{
				InGameRoot.instance.levelManager.DoResume();
			}catch(Exception e){
			}
			GiftBox.INSTANCE.OnClickCancel();
			break;
		}
	}
	
	/// <summary>
	/// Returns true only when the Java method returns exactly the string true; any exception,
	/// including a null return, gives false.
	/// </summary>
	public static bool CallMethodBool(String method){
		try{
			String msg =  plugin.Call<String>(method);
			return msg.Equals("true");
		}catch(Exception e){
			return false;
		}
	}
	
	/// <summary>
	/// Unlike CallMethodBool, exceptions from the Java call propagate to the caller.
	/// </summary>
	public static void CallMethod(String method){
		plugin.Call(method);
	}
	
	
	//调用支付宝支付功能
	public static void Alipay(String sku){
		plugin.Call("alipay",sku);
	}
	
	//电信支付
	public static void TeleOperationPay(String sku){
		INSTANCE.name = "CNPay";
		Debug.Log("Pay! " + INSTANCE.name);
		plugin.Call("teleOperationPay",sku);

	}
}
