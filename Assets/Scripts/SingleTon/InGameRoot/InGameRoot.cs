/*
 * The in-game scene's singleton root, holding the subsystems and the static game state. Awake
 * resets the state to Game and creates the load planner. Start then plans the first stage, hands
 * its items to the release call, starts loading, and shows the loading circle until the task
 * reports loaded, after which ActiveCurrent runs.
 */
using UnityEngine;

public enum InGameState {
	Game,
	Processing,
	BuyGrenadeBlood,
	Pause
}

public class InGameRoot : SingletonMonoBehaviour<InGameRoot> {

	public static InGameState state = InGameState.Game;

	public InGameUI inGameUI;
	public LevelManager levelManager;
	public GameTouchManager gameTouchManager;
	public BgSettor bgSettor;
	public LoadingTalkManager loadingTalkManager;
	public GameObject endMenuObj;
	public GameMockData gameMockData;

	protected override void Awake() {
		base.Awake();
		// state is static, so it outlives a scene, and LevelManager can leave it as Pause;
		// resetting it here starts each run in Game.
		state = InGameState.Game;
		gameMockData = new GameMockData();
	}

	void Start() {
		gameMockData.StartNextLoadTaskAddItem();
		gameMockData.ReleaseCurrentResources();
		gameMockData.StartNextLoadTask();
		loadingTalkManager.Show(CLoadingType.ShowCircle, string.Empty, null, () => {
			return gameMockData.nextControllTask.isLoad;
		}, gameMockData.ActiveCurrent, false);
	}
}
