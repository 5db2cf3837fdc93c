// Stand-in for NGUI 2.x UITweener, TweenPosition, TweenScale, TweenColor (not the library; plus the game's ResetFactor/ResetStart): factor over time with easing and style.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	/// <summary>
	/// This stub has only Once and PingPong, while NGUI's UITweener.Style also has Loop.
	/// </summary>
	public enum Style { Once, PingPong }
	public delegate void OnFinished (UITweener tween);

	public OnFinished onFinished;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	float mDirection = 1f;
	float mWait;
	bool mStarted;

	public float tweenFactor { get { return mFactor; } }

	void Update () {
		float delta = ignoreTimeScale ? Engine.FrameTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		else if (mWait > 0f) mWait -= delta;
		if (mWait > 1e-4f) return;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

		if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mDirection = -mDirection; }
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			if (onFinished != null) onFinished(this);
			if (mFactor == 1f && mDirection > 0f || mFactor == 0f && mDirection < 0f) enabled = false;
		} else {
			Sample(mFactor, false);
		}
	}

	public void Sample (float factor, bool isFinished) {
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - val));
		else if (method == Method.EaseOut) val = (float)Math.Sin(0.5 * Math.PI * val);
		else if (method == Method.EaseInOut) val = val - (float)(Math.Sin(val * 2 * Math.PI) / (2 * Math.PI));
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	public void Play (bool forward = true) {
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start (factor 0, the "from" state); ResetStart makes the delay count again.
	public void ResetFactor () {
		mFactor = 0f;
		Sample(0f, false);
	}

	public void ResetStart () {
		mStarted = false;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate (float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate (float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;
	protected override void OnUpdate (float factor, bool isFinished) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}
}
