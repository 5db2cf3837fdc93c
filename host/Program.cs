// The host: plays the Unity player's part. It registers the scenes the editor would have built, loads the menu
// scene, runs frames at a fixed frame time and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		// Scene builders must be registered before LoadLevel asks for the menu scene by name.
		Scenes.Register();
		Application.LoadLevel(Scenes.MENU);
		Engine.Step();
		string line;
		// Each line that is not blank and does not start with # is echoed with "> " and run.
		// "quit" or end of input ends the loop and Main returns 0. A returned error is printed
		// after "! ".
		while((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if(line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			if(line == "quit") {
				break;
			}
			string error;
			try {
				error = Run(line);
			} catch(FormatException) {
				error = "not a number in " + line;
			}
			if(error != null) {
				Console.WriteLine("! " + error);
			}
		}
		return 0;
	}

	public static string Run(string line) {
		// The verb is split off at the first space. "send Menu/Topbar Show 3" gives rest
		// "Menu/Topbar Show 3" and the words Menu/Topbar, Show and 3.
		string[] w = line.Split(new char[] {' '}, 2);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		string[] a = rest.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		GameObject go;
		switch(w[0]) {
		case "click":
			// click takes the whole rest as one path, so only click accepts names with spaces.
			if((go = Find(rest)) == null) return "no object " + rest;
			if(!UICamera.Click(go)) return "not touchable now";
			Engine.Step();
			return null;
		case "send":
			if(a.Length < 2 || (go = Find(a[0])) == null) return "usage: send PATH METHOD [ARG]";
			if(go.name == "CNPay") return "payments answer only from billing";
			// Words after the method are joined again with single spaces and given a type by Arg
			// before SendMessage.
			if(a.Length > 2) go.SendMessage(a[1], Arg(string.Join(" ", a, 2, a.Length - 2)), SendMessageOptions.DontRequireReceiver);
			else go.SendMessage(a[1], SendMessageOptions.DontRequireReceiver);
			Engine.Step();
			return null;
		case "drag":
			if(a.Length < 3 || (go = Find(a[0])) == null) return "usage: drag PATH DX DY";
			if(!UICamera.Drag(go, new Vector2(Num(a[1]), Num(a[2])))) return "not touchable now";
			Engine.Step();
			return null;
		case "tap":
			if(a.Length < 2) return "usage: tap X Y";
			// Y is counted from the top of the screen and flipped. With a height of 480, "tap 10
			// 20" presses at (10, 460) and releases one step later.
			Vector3 p = new Vector3(Num(a[0]), Screen.height - Num(a[1]), 0);
			Input.SetMouse(p, true);
			Engine.Step();
			Input.SetMouse(p, false);
			Engine.Step();
			return null;
		case "type":
			InputBox.Answer(rest);
			Engine.Step();
			return null;
		case "wait":
			Engine.Run(a.Length > 0 ? Num(a[0]) : 1f);
			return null;
		case "show":
			Console.Write(Show(rest));
			return null;
		}
		return "unknown command " + w[0];
	}

	/// <summary>
	/// Tries int, then float, and otherwise keeps the text: "3" gives int 3, "2.5" a float and "on"
	/// the string.
	/// </summary>
	static object Arg(string s) {
		int i;
		float f;
		if(int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if(float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return s;
	}

	static float Num(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The first segment names a root. Roots with that name are tried in order until the rest of
	/// the path resolves below one of them.
	/// </summary>
	public static GameObject Find(string path) {
		string[] parts = path.Split(new char[] {'/'}, 2);
		foreach(GameObject root in Engine.Roots()) {
			if(root.name != parts[0]) continue;
			Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
			if(t != null) return t.gameObject;
		}
		return null;
	}

	public static string Show(string path) {
		StringBuilder sb = new StringBuilder();
		if(path.Length > 0) {
			GameObject go = Find(path);
			if(go == null) return "! no object " + path + "\n";
			if(!go.activeInHierarchy) return path + " (hidden)\n";
			// Stripping the object's name from the path gives the prefix, so "Menu/Topbar" prints
			// lines that start with "Menu/".
			Print(sb, go.transform, path.Substring(0, path.Length - go.name.Length));
		} else {
			foreach(GameObject root in Engine.Roots()) {
				Print(sb, root.transform, "");
			}
			foreach(string d in GUI.drawn) {
				sb.Append("GUI ").Append(d).Append('\n');
			}
		}
		return sb.ToString();
	}

	static void Print(StringBuilder sb, Transform t, string prefix) {
		// An object that is inactive itself is skipped along with its subtree. Position, scale and
		// rotation are printed only when they differ from their defaults, and alpha only when it
		// is below 1.
		if(!t.gameObject.activeSelf) return;
		string path = prefix + t.name;
		sb.Append(path);
		UILabel label = t.GetComponent<UILabel>();
		if(label != null) sb.Append(" text=\"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if(sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
		UIWidget widget = t.GetComponent<UIWidget>();
		if(widget != null && widget.alpha < 1f) sb.Append(" alpha=").Append(widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		UIPanel panel = t.GetComponent<UIPanel>();
		if(panel != null && panel.alpha < 1f) sb.Append(" panelAlpha=").Append(panel.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		Vector3 p = t.localPosition;
		if(p != Vector3.zero) sb.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.#},{1:0.#})", p.x, p.y));
		Vector3 s = t.localScale;
		if(s != Vector3.one) sb.Append(string.Format(CultureInfo.InvariantCulture, " scale ({0:0.#},{1:0.#})", s.x, s.y));
		Vector3 r = t.localEulerAngles;
		if(r != Vector3.zero) sb.Append(string.Format(CultureInfo.InvariantCulture, " rot ({0:0.#},{1:0.#},{2:0.#})", r.x, r.y, r.z));
		sb.Append('\n');
		for(int i = 0; i < t.childCount; i++) {
			Print(sb, t.GetChild(i), path + "/");
		}
	}
}
