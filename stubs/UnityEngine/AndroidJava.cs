// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass/AndroidJavaRunnable (not the engine): Java class names route to the C# stand-ins in stubs/Android; unknown calls are reported.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public delegate void AndroidJavaRunnable ();

	public class AndroidJavaException : Exception {
		public AndroidJavaException (string message) : base(message) {}
	}

	public class AndroidJavaObject : IDisposable {
		// Java class name → C# stand-in: its public static members answer CallStatic/GetStatic, its instances Call.
		public static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> {
			{ "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
			{ "java.util.Locale", typeof(JavaLocale) },
			{ "com.lantevan.unityuiplugin.InputBox", typeof(InputBox) },
			{ "android.os.Build$VERSION", typeof(BuildVersion) },
			{ "android.content.pm.PackageManager", typeof(PackageManager) },
		};

		string className;
		Type type;
		object target;

		protected AndroidJavaObject (string className) {
			this.className = className;
			classes.TryGetValue(className, out type);
		}

		internal AndroidJavaObject (object target) : this(JavaName(target.GetType())) {
			this.target = target;
			type = target.GetType();
		}

		static string JavaName (Type t) {
			foreach (KeyValuePair<string, Type> pair in classes) if (pair.Value == t) return pair.Key;
			return t.Name;
		}

		public void Call (string methodName, params object[] args) { Invoke(false, methodName, args); }
		public ReturnType Call<ReturnType> (string methodName, params object[] args) { return Convert<ReturnType>(Invoke(false, methodName, args)); }
		public void CallStatic (string methodName, params object[] args) { Invoke(true, methodName, args); }
		public ReturnType CallStatic<ReturnType> (string methodName, params object[] args) { return Convert<ReturnType>(Invoke(true, methodName, args)); }
		public FieldType GetStatic<FieldType> (string fieldName) { return Convert<FieldType>(Field(fieldName)); }

		public void Dispose () { target = null; }

		object Invoke (bool isStatic, string name, object[] args) {
			args = args ?? new object[0];
			MethodInfo m = !Bound(isStatic) ? null : type.GetMethods(Flags(isStatic))
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			// An unknown class, method or argument count is reported here and the call returns
			// null, or the default for a typed call, where Unity throws an AndroidJavaException;
			// methods are matched by name and argument count only, not by JNI signature.
			if (m == null) { Report(name, args); return null; }
			try { return m.Invoke(isStatic ? null : target, Unwrap(args)); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		bool Bound (bool isStatic) { return type != null && (isStatic || target != null); }
		static BindingFlags Flags (bool isStatic) { return BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance); }

		object Field (string name) {
			FieldInfo f = type?.GetField(name, Flags(true));
			if (f != null) return f.GetValue(null);
			// A missing static field is reported and read as null or the default value, where
			// Unity throws.
			Report(name, new object[0]);
			return null;
		}

		static object[] Unwrap (object[] args) {
			return args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray();
		}

		static T Convert<T> (object value) {
			if (value == null) return default(T);
			if (value is T t) return t;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			return (T)System.Convert.ChangeType(value, typeof(T));
		}

		void Report (string name, object[] args) {
			Engine.Report("android", className + "." + name + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a is string s ? "\"" + s + "\"" : a)) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {}
	}
}
