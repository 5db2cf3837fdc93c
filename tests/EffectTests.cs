using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// Visual effects and small widgets, as the running menu and game scenes compute them.
public class EffectTests {
	static Transform T(string path) {
		return TestGame.Find(path).transform;
	}

	static float Alpha(string path) {
		return TestGame.Find(path).GetComponent<UIWidget>().alpha;
	}

	[Fact]
	public void EffectsAndWidgetsInTheMenuAndGameScenes() {
		TestGame.Reset();
		// This is enough cash and gold for the armor upgrade box opened later.
		TestGame.Returning(5000, 50);
		Profile.isArmorLocked = false;
		Profile.UpdateArmor();
		// However many kills there are, the tip counts one claimable task, because only the
		// current tier is offered.
		PlayerPrefs.SetInt("todayEnemyKill", 9999);
		TestGame.StartMenu();
		// stars twinkle in their band; the daily task number tip shows one claimable task, pulsing
		Transform[] stars = TestGame.Find("Menu/FirstpageMenu/Stars").GetComponentsInChildren<Transform>().Skip(1).ToArray();
		Assert.Contains(stars, s => s.gameObject.activeSelf);
		foreach (Transform s in stars.Where(s => s.gameObject.activeSelf)) {
			Assert.InRange(s.localPosition.y, -200f, 250f);
			Assert.InRange(s.localScale.x, 1f, 8f);
			Assert.InRange(s.GetComponent<UISprite>().alpha, 0f, 1f);
		}
		Assert.Equal("1", TestGame.Label("Menu/FirstpageMenu/DailyTaskTip/Label"));
		Assert.InRange(T("Menu/FirstpageMenu/DailyTaskTip").localScale.x, 0.95f, 1.1f);

		// the camera drifts forward at 5/s; a cloud left behind it is put back ahead; all drawn through one baked mesh
		Vector3 cam0 = T("Background/Camera").position;
		Transform behind = T("Background/Clouds/Cloud0");
		// The cloud is put 50 behind the camera to see it moved back ahead.
		behind.position = cam0 + new Vector3(0, 0, -50);
		TestGame.Do("wait 1.1");
		Vector3 cam = T("Background/Camera").position;
		// 1.1 s at 5/s is 5.5, checked to one decimal place.
		Assert.Equal(5.5, cam.z - cam0.z, 1);
		for (int i = 0; i < 4; i++) {
			Transform c = T("Background/Clouds/Cloud" + i);
			// Every cloud, including the one that was behind, ends 200..400 along x from the
			// camera.
			Assert.InRange((c.position - cam).x, 200f, 400f);
			// Single renderers stay off because the clouds are drawn through the combined mesh.
			Assert.False(c.GetComponent<Renderer>().enabled);
		}
		Assert.Equal(16, T("Background/Clouds/Baker/CombinedMesh").GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.NotNull(T("Background/Clouds/Baker/CombinedMesh").GetComponent<Renderer>().sharedMaterial);

		// low frame rate (long frames) for six seconds: clouds hidden, remembered, toast
		Time.timeScale = 2f;
		TestGame.Do("wait 4");
		Time.timeScale = 1f;
		Assert.False(TestGame.Find("Background/Clouds").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("IsLowQuality_"));
		Assert.Equal("手机有点卡哦", TestGame.Label("Toast"));

		// ready menu: lightning UV frames of a 4x2 sheet, armor upgrade bars
		TestGame.Do("click Menu/MissionMenu/Points/Point0", "wait 1", "click Menu/FirstpageMenu/Accept", "wait 1");
		Mesh h = T("Menu/ReadyMenu/Lightning0").GetComponent<MeshFilter>().sharedMesh, v = T("Menu/ReadyMenu/Lightning1").GetComponent<MeshFilter>().sharedMesh;
		Vector2 first = h.uv[0];
		// A whole number after multiplying by 4 and by 2 puts the frame corner on the 4x2 grid.
		Assert.Equal(0, first.x * 4 % 1, 3);
		Assert.Equal(0, first.y * 2 % 1, 3);
		// One frame is 0.25 wide and 0.5 high. The two meshes list their corners in different
		// orders, so different uv indices are compared.
		Assert.Equal(0.25, h.uv[3].x - first.x, 3);
		Assert.Equal(-0.5, h.uv[3].y - first.y, 3);
		Assert.Equal(-0.5, v.uv[1].y - v.uv[0].y, 3);
		Assert.Equal(0.25, v.uv[2].x - v.uv[0].x, 3);
		TestGame.Do("wait 0.2");
		Assert.NotEqual(first, h.uv[0]);
		TestGame.Do("click Menu/ReadyMenu/Armor/UpgradeButton", "wait 1");
		// Bar length is 200 * value / 300 + 0.01. Base 100 gives 66.677 and upgrade 125 gives
		// 83.343.
		Assert.Equal(200 * 100 / 300f + 0.01f, T("MessageBox/Box/ArmorBars/BaseTran0").localScale.x, 3);
		Assert.Equal(200 * 125 / 300f + 0.01f, T("MessageBox/Box/ArmorBars/UpgradeTran0").localScale.x, 3);

		// weapon shop: the preview camera keeps the 16:9 framing on 960x640; the arrows light up one after another
		TestGame.Do("click MessageBox/Box/CloseBtn", "wait 1", "click Menu/ReadyMenu/Info/Gun1/ObjButton", "wait 2");
		// -300 * 16/9 / 1.5 is about -355.6, where 1.5 is 960/640.
		Assert.Equal(-300 * (16 / 9f) / 1.5f, T("Menu/WeaponMenu/WeaponShow/WeaponCamera").localPosition.z, 1);
		StringBuilder brightest = new StringBuilder();
		float[] max = new float[3];
		// Over 72 steps the brightest arrow index is recorded with repeats collapsed, so "012"
		// proves the arrows light in order.
		for (int f = 0; f < 72; f++) {
			float[] a = Enumerable.Range(0, 3).Select(i => Alpha("Menu/WeaponMenu/Weapons/RightArrow/Arrow" + i)).ToArray();
			for (int i = 0; i < 3; i++) max[i] = Mathf.Max(max[i], a[i]);
			char b = (char)('0' + Array.IndexOf(a, a.Max()));
			if (brightest.Length == 0 || brightest[brightest.Length - 1] != b) brightest.Append(b);
			Engine.Step();
		}
		Assert.Contains("012", brightest.ToString());
		Assert.All(max, m => Assert.InRange(m, 0.9f, 1f));

		// game scene: progress bar, toggle sprite, time-scale slider
		Application.LoadLevel(Scenes.GAME);
		TestGame.Do("wait 2", "send InGameRoot Progress 0.5");
		const string bar = "InGameRoot/InGameUI/Topbar/Progress/";
		// The foreground spans half of the background's width less 3.
		Assert.Equal(0.5f * (T(bar + "Spritebg").localScale.x - 3), T(bar + "Spritefg").localScale.x, 3);
		TestGame.Do("send InGameRoot Progress 0");
		Assert.False(TestGame.Find(bar + "Spritefg").activeSelf);
		// A value above 1 is clamped to a full bar.
		TestGame.Do("send InGameRoot Progress 3");
		Assert.Equal(1f, TestGame.Find(bar.TrimEnd('/')).GetComponent<CProgress>().percent);
		TestGame.Do("send InGameRoot Toggle 0");
		Assert.True(TestGame.Find("InGameRoot/InGameUI/Topbar/Toggle/OffSprite").activeSelf);
		Assert.False(TestGame.Find("InGameRoot/InGameUI/Topbar/Toggle/OnSprite").activeSelf);
		Time.timeScale = 0.5f;
		// At time scale 0.5 the slider is drawn at 1, and the time scale ends at 1.
		TestGame.Do("send InGameRoot TimeSlider");
		Assert.Contains(GUI.drawn, d => d.StartsWith("HorizontalSlider (300) 1"));
		Assert.Equal(1f, Time.timeScale);

		// the weapon fire effect (nothing places one): bursts every `duration`, stopped after `interval`
		GameObject fire = new GameObject("fire");
		ParticleSystem ps = fire.AddComponent<ParticleSystem>();
		fire.AddComponent<MeshRenderer>();
		// Lifetime 0 means the test sees the system's play and stop state, not live particles.
		ps.startLifetime = 0;
		Material mat = new Material(Shader.Find("Particles/Additive"));
		fire.AddComponent<WeaponMenuFireEffect>().SetStart(1f, 0.2f, 7f, mat);
		Assert.Same(mat, fire.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(7f, ps.startSpeed);
		Assert.True(ps.isStopped);
		// Timeline: stopped at 0, playing at 0.6, stopped at 0.8, and playing again at 1.6.
		Engine.Run(0.6f);
		Assert.False(ps.isStopped);
		Engine.Run(0.2f);
		Assert.True(ps.isStopped);
		Engine.Run(0.8f);
		Assert.False(ps.isStopped);
		TestGame.NoExceptions();
	}
}
