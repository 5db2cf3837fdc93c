/*
 * Opens the shop's gift code input against a local GameServer, types a code and waits for cash,
 * gold or the toast to change before checking the result. OpenShop must run first in each test
 * because it starts the server and sets GAME_SERVER, and Dispose stops the server.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

// Gift codes through the input box and Lantevan.Transport to the game server stand-in.
public class GiftTests : IDisposable {
	readonly GameServer server = new GameServer();

	void OpenShop() {
		Visit.Start(1000, 5);
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + server.Start(0));
		TestGame.Do("click Menu/FirstpageMenu/Shop", "wait 2", "click Menu/ShopMenu/Gift");
		Assert.True(TestGame.Logged("input: input box open for GiftController"));
	}

	public void Dispose() {
		server.Stop();
	}

	/// <summary>
	/// Uses the same limit of 1000 polls of 5 ms as the ad tests, and the final wait lets the
	/// resulting box finish opening.
	/// </summary>
	static void Answer(string code, Func<bool> done) {
		TestGame.Do("type " + code);
		for(int i = 0; i < 1000 && !done(); i++) {
			Engine.Step();
			Thread.Sleep(5);
		}
		Assert.True(done());
		TestGame.Do("wait 1");
	}

	[Fact]
	public void KnownCodeGivesItsCashAndTheGiftBox() {
		OpenShop();
		Answer("WELCOME", () => Profile.cash != 1000);
		Assert.Equal(6000, Profile.cash);
		Assert.Equal(6000, PlayerPrefs.GetInt("cash"));
		Assert.Equal("5000 C", Visit.Money);
		Assert.Equal("收到礼品包", Visit.Title);
		TestGame.NoExceptions();
	}

	[Fact]
	public void GoldCodeGivesGoldAndUnknownCodeOnlyToasts() {
		OpenShop();
		Answer("SodGold", () => Profile.gold != 5);
		Assert.Equal(25, Profile.gold);
		Assert.Equal("20 G", Visit.Money);
		Visit.Ok();
		TestGame.Do("click Menu/ShopMenu/Gift");
		Answer("nosuch", () => TestGame.Label("Toast") == "can't get gift card from server");
		Assert.Equal(25, Profile.gold);
		Assert.Equal(1000, Profile.cash);
	}
}
