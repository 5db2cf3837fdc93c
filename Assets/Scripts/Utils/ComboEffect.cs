/*
 * Shows a kill counter that pops in by scale, stays for the given combo time and then fades out
 * over one second, resetting RuntimeProfile.comboNum to zero at the end. Counts that exactly match
 * an entry of comboReward also award cash and show a floating amount.
 */
using UnityEngine;

public class ComboEffect : MonoBehaviour {

	CShowDismissState state;
	public UISprite bg;
	public UILabel text;
	TweenAlphas alphaTween;
	TweenScale textScaleTween;
	TweenPosition tweenRewardPosition;
	private const int comboCashNum = 4;
	/// <summary>
	/// Each row is a combo count and the cash paid when the combo reaches exactly that count.
	/// </summary>
	private static int[][] comboReward = new int[][] {
		new int[]{5, 50},
		new int[]{10, 100},
		new int[]{20, 200},
		new int[]{50, 500},
		new int[]{100, 1000},
		new int[]{200, 2000},
		new int[]{500, 5000},
		new int[]{1000, 10000},
	};
	CBuyBulletParticle[] particle;
	void Awake()
	{
		textScaleTween = text.transform.parent.gameObject.AddComponent<TweenScale>();
		alphaTween = gameObject.AddComponent<TweenAlphas>();
		particle = Helper.GetComponents<CBuyBulletParticle>(gameObject);
		alphaTween.enabled = false;
		textScaleTween.enabled = false;
		state = CShowDismissState.Dismiss;
	}
	// Use this for initialization
	void Start () {
	}

	private void ShowPriceAdd(string value)
	{
	    // Cycles through particle indices 1, 2, 3, 4, 0, so consecutive rewards use different
	    // effects; particle must hold at least five entries.
	    currentParticleIndex = (currentParticleIndex + 1) % 5;
		particle[currentParticleIndex].Show(value);
	}
	int currentParticleIndex = 0;
	
	public void Dismiss () {
		// Zeroing the time makes the next Update in the Show state start the fade.
		comboTime = 0;
	}
	float comboTime;
	Vector3 saveRewardPoint;
	void Update()
	{
		switch (state)
		{
		case CShowDismissState.Show:
			comboTime -= Time.deltaTime;
			// The last second of comboTime is the fade, so ShowCombo(3f) keeps the text solid for
			// about 2 seconds and then fades for 1.
			if (comboTime < 1f)
			{
				alphaTween.ignoreTimeScale = false;
				alphaTween.from = 1f;
				alphaTween.to = 0f;
				alphaTween.duration = 1f;
				alphaTween.ResetFactor();
				alphaTween.ResetStart();
				alphaTween.Play(true);
				alphaTween.onFinished =  (UITweener tween) =>
				{
					bg.gameObject.SetActive(false);
					text.gameObject.SetActive(false);
					state = CShowDismissState.Dismiss;
					RuntimeProfile.comboNum = 0;
				};
				state = CShowDismissState.Dismissing;
			}

			break;
		case CShowDismissState.Dismissing:


			break;
		case CShowDismissState.Dismiss:
			break;
		}
	}

	public void ShowCombo(float comboTime)
	{
		if (RuntimeProfile.comboNum <= 2)
		{
			AudioManager.INSTANCE.Play("combo_begin");
		}
		else 
		{
			AudioManager.INSTANCE.Play("combo_begin");
		}
		// Stopping the fade and restoring alpha lets a new kill revive a counter that was fading,
		// and the state goes back to Show.
		alphaTween.enabled = false;
		text.alpha = 1f;
		bg.alpha = 1f;
		this.comboTime = comboTime;
		bg.gameObject.SetActive(true);
		text.gameObject.SetActive(true);
		if (RuntimeProfile.comboNum <= 1)
		{
			text.text = RuntimeProfile.comboNum + " kill";
		}
		else
		{
			text.text = RuntimeProfile.comboNum + " kills";
		}
		textScaleTween.from = Vector3.one * 4;
		textScaleTween.to = Vector3.one;
		textScaleTween.delay = 0f;
		textScaleTween.method = UITweener.Method.EaseOut;
		textScaleTween.duration = 0.2f;
		textScaleTween.ResetFactor();
		textScaleTween.ResetStart();
		textScaleTween.Play(true);

		state = CShowDismissState.Show;
		// For example, a combo of 20 pays 200 cash, while counts between table entries pay
		// nothing.
		for (int i = 0; i < comboReward.Length; i++)
		{
			if (comboReward[i][0] == RuntimeProfile.comboNum)
			{
				Profile.UpdateCash(comboReward[i][1]);
				ShowPriceAdd("+" + comboReward[i][1] + "C");
				AudioManager.INSTANCE.Play("money");
				break;
			}
		}
	}
}
