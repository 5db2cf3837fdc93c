/*
 * Redeems gift codes: Show opens a native Android input box, InputBoxSubmit takes the entered
 * code, and a coroutine fetches the matching gift from the server and credits it. Results arrive
 * through the static AdsTransport.gift slot, which is read and cleared right after each request.
 */
using System;
using System.Collections;
using Lantevan.Transport;
using UnityEngine;

public class GiftController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the object persists across scene loads, so the instance stays valid.
    /// </summary>
    public static GiftController INSTANCE = null;

    private Gift gift;

    private string objectName;

    private AndroidJavaObject _currentActivity;

    /// <summary>
    /// Looked up once from the Unity player class and then cached.
    /// </summary>
    private AndroidJavaObject currentActivity
    {
        get
        {
            if (_currentActivity == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }
    }

    private AndroidJavaClass _inputbox;

    private AndroidJavaClass inputbox
    {
        get
        {
            if (_inputbox == null)
            {
                _inputbox = new AndroidJavaClass("com.lantevan.unityuiplugin.InputBox");
            }
            return _inputbox;
        }
    }

    // Use this for initialization
    void Awake()
    {
        INSTANCE = this;

        DontDestroyOnLoad(this.gameObject);
    }

    public void Show()
    {
        // The name is read here on Unity's thread because ShowInputBox runs on the Android UI
        // thread.
        objectName = gameObject.name;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(ShowInputBox));
    }

    private void ShowInputBox()
    {
        inputbox.CallStatic("Show", currentActivity, objectName);
    }

    private void RequestGift(string code)
    {
        StartCoroutine(RoutineLoad(GiftRemote.Create("com.lantevan.sod", string.Empty, code)));
    }

    /// <summary>
    /// Route of loading Gift card gift.
    /// </summary>
    IEnumerator RoutineLoad(GiftRemote remote)
    {
        yield return AdsTransport.StartGetGift(remote);
        gift = AdsTransport.gift;

        // Cleared so that a later failed request cannot pick up this result.
        AdsTransport.gift = null;

        if (gift == null)
        {
            Debug.Log("can't get gift card from server");
            Toast.Show("can't get gift card from server", 5);

            yield break;
        }

        Debug.Log("Get gift card From Server Success");

        UseGift();
    }

    private void UseGift()
    {
        // A gift with zero or negative count is ignored without any message.
        if (gift.count <= 0)
        {
            return;
        }

        // The CASH type credits cash, and any other type credits gold.
        if (gift.type == (int)MsgGiftCard.GiftType.CASH)
        {
            Profile.UpdateCash(gift.count);
        }
        else
        {
            Profile.UpdateGold(gift.count);

        }

        MessageBox.INSTANCE.Show(MessageBox.TAG_GIFT_RECEIVED, gift.type, gift.count);
    }

    public void InputBoxSubmit(string code)
    {
        // Codes are lowercased before the request, so entry is case-insensitive.
        code = code.ToLower();

        RequestGift(code);
    }

    public void InputBoxCancel(string code)
    {
    }
}
