using UnityEngine;

public class InGameBuyGrenadeBlood : MonoBehaviour {

	public UITweener[] contentTweeners;
    public ShopMenuItemController controller;
	public UILabel grenadeNum;
	public UILabel bloodNum;
	int showGrenadeNum;
	int showBloodNum;
	TweenScale[] tweenScale;
	TweenLabelNumber[] tweenLabelNumber;
    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A))
        {
            Show();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            Hide();
        }
#endif
    }

    void Awake()
    {
        gameObject.SetActive(false);
		
		tweenScale = new TweenScale[2];
		tweenScale[0] = grenadeNum.gameObject.AddComponent<TweenScale>();
		tweenScale[1] = bloodNum.gameObject.AddComponent<TweenScale>();
		tweenLabelNumber = new TweenLabelNumber[2];
		tweenLabelNumber[0] = grenadeNum.gameObject.AddComponent<TweenLabelNumber>();
		tweenLabelNumber[1] = bloodNum.gameObject.AddComponent<TweenLabelNumber>();
		
		for (int i = 0; i < 2; i++)
		{
			tweenScale[i].from = new Vector3(96f, 96f, 1f);
			tweenScale[i].to = new Vector3(32f, 32f, 1f);
			tweenScale[i].duration = 0.3f;
			tweenScale[i].delay = 0.3f;
			tweenScale[i].method = UITweener.Method.EaseOut;
			tweenScale[i].enabled = false;
			tweenLabelNumber[i].duration = 0.01f;
			tweenLabelNumber[i].delay = 0.3f;
			tweenLabelNumber[i].method = UITweener.Method.EaseOut;
			tweenLabelNumber[i].enabled = false;
		}
    }
    public void Show()
    {
		showGrenadeNum = Profile.grenadeNum;
		showBloodNum = Profile.bloodboxNum;
		grenadeNum.text = Profile.grenadeNum + string.Empty;
		bloodNum.text = Profile.bloodboxNum + string.Empty;
        gameObject.SetActive(true);
        controller.ShowFromRight();
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].Play(true);
		}
		contentTweeners[0].onFinished = (UITweener tween) =>
		{
			InGameRoot.state = InGameState.BuyGrenadeBlood;
		};
    }
    public void Hide()
    {
        InGameRoot.state = InGameState.Processing;
        controller.HideToLeft();
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].Play(false);
		}
		contentTweeners[0].onFinished = (UITweener tween) =>
		{
		    InGameRoot.state = InGameState.Game;
		};
    }
	public void ResetFactor()
	{
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].ResetStart();
			contentTweeners[i].ResetFactor();
		}
	}
	public void FadeEnd()
	{
		float factor = contentTweeners[0].tweenFactor;
		if ( factor > 0.5f)
		{
		}
		else if (factor < 0.5f)
		{
		}
	}
	public void ItemBuyEnd()
	{
		switch (InGameBuyGrenadeBloodClick.savedBuyIndex)
		{
		case 0:
		case 2:
			DampNum(true);
			break;
		case 1:
		case 3:
			DampNum(false);
			break;
		case 4:
		case 5:
			DampNum(true);
			DampNum(false);
			break;
		}
		SingletonMonoBehaviour<InGameRoot>.instance.inGameUI.topbar.SetBloodGrenadeInfo();
	}
	void DampNum(bool isGrenade)
	{
		if (isGrenade)
		{
			tweenScale[0].ResetFactor();
			tweenScale[0].transform.localScale = tweenScale[0].to;
			tweenScale[0].ResetStart();
			tweenScale[0].Play(true);
			tweenLabelNumber[0].from = showGrenadeNum;
			tweenLabelNumber[0].to = Profile.grenadeNum;
			tweenLabelNumber[0].ResetFactor();
			tweenLabelNumber[0].ResetStart();
			tweenLabelNumber[0].Play(true);
			showGrenadeNum = Profile.grenadeNum;
		}
		else
		{
			tweenScale[1].ResetFactor();
			tweenScale[1].transform.localScale = tweenScale[1].to;
			tweenScale[1].ResetStart();
			tweenScale[1].Play(true);
			tweenLabelNumber[1].from = showBloodNum;
			tweenLabelNumber[1].to = Profile.bloodboxNum;
			tweenLabelNumber[1].ResetFactor();
			tweenLabelNumber[1].ResetStart();
			tweenLabelNumber[1].Play(true);
			showBloodNum = Profile.bloodboxNum;
		}
	}
}
