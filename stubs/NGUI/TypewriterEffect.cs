// Stand-in for NGUI's TypewriterEffect (not the library): reveals its UILabel's text at charsPerSecond, then removes itself; Finish() shows it all at once.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour {
	public int charsPerSecond = 40;

	UILabel mLabel;
	string mText;
	int mOffset;
	float mTime;

	void Awake () {
		mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		mText = mLabel.text;
		mLabel.text = string.Empty;
	}

	void Update () {
		if (mLabel == null) { Destroy(this); return; }
		mTime += Engine.FrameTime;
		int shown = (int)(mTime * Mathf.Max(1, charsPerSecond));
		for (int n = 0; n < shown && mOffset < mText.Length; n++) {
			int code = UIFont.SymbolLength(mText, mOffset);
			if (code > 0) { mOffset += code; n--; continue; }
			mOffset++;
		}
		mTime -= shown / (float)Mathf.Max(1, charsPerSecond);
		mLabel.text = mText.Substring(0, mOffset);
		if (mOffset >= mText.Length) Destroy(this);
	}

	public void Finish () {
		if (mLabel == null) return;
		mOffset = mText.Length;
		mLabel.text = mText;
		Destroy(this);
	}
}
