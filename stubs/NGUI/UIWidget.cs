// Stand-in for NGUI 2.x widgets (not the library): UIWidget, UISprite, UILabel, UIFont, UIPanel hold what the game sets; label sizes come from the text length.
using System;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Center }

	Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get; set; }
	public Pivot pivot { get; set; } = Pivot.Center;

	public void MakePixelPerfect () {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
	}
}

public class UISprite : UIWidget {
	public string spriteName { get; set; }
}

public class UILabel : UIWidget {
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont font { get { return UIFont.standard; } }
	public Vector2 relativeSize { get { return font.CalculatePrintedSize(mText, true, UIFont.SymbolStyle.None); } }
}

public class UIFont : MonoBehaviour {
	public enum SymbolStyle { None }

	// The font of every label (a font asset, in no scene).
	internal static readonly UIFont standard = new UIFont();

	// Size in units of the line height: half a unit per narrow character, a whole one per wide (CJK) character.
	public Vector2 CalculatePrintedSize (string text, bool encoding, SymbolStyle symbolStyle) {
		float w = 0f, max = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; i++) {
			int code = encoding ? SymbolLength(text, i) : 0;
			if (code > 0) { i += code - 1; continue; }
			char c = text[i];
			if (c == '\n') { lines++; w = 0f; continue; }
			w += c < 0x2E80 ? 0.5f : 1f;
			if (w > max) max = w;
		}
		return new Vector2(max, lines);
	}

	// Length of the NGUI colour code ([rrggbb] or [-]) starting at i, else 0.
	internal static int SymbolLength (string s, int i) {
		if (s[i] != '[') return 0;
		if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') return 3;
		if (i + 7 < s.Length && s[i + 7] == ']') {
			for (int k = 1; k < 7; k++) if (!Uri.IsHexDigit(s[i + k])) return 0;
			return 8;
		}
		return 0;
	}
}

public class UIPanel : MonoBehaviour {
	public float alpha { get; set; } = 1f;
	public Vector4 clipRange { get; set; }
}
