/*
 * Holds the in-game UI panels. On Awake it caches the colliders found by Helper.GetComponents,
 * shows the top bar and hides the pause menu. SetClick blocks input by toggling a cover object.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {
    public PauseMenu pauseMenu;
    public TopBar topbar;
    public SuccessFailControll successFail;
    public InGameBuyGrenadeBlood inGameBuyGrenadeBlood;
    public GameObject UICoverObject;
     
    
    
    public Collider[] allColliders;
    void Awake()
    {
        Component[] coms = Helper.GetComponents(gameObject, typeof(Collider));
        int capacity = coms.Length;
        allColliders = new Collider[capacity];
        for (int i = 0; i < capacity; i++)
        {
            allColliders[i] = coms[i] as Collider;
        }

        topbar.gameObject.SetActive(true);
        pauseMenu.gameObject.SetActive(false);
    }

	/// <summary>
	/// Drops the UICamera touch records for ids 0, 1 and 2.
	/// </summary>
	public static void RemoveAllTouchState()
	{
		UICamera.RemoveTouch(0);
		UICamera.RemoveTouch(1);
		UICamera.RemoveTouch(2);
	}

    /// <summary>
    /// The cover is shown when clicks are not allowed, so passing false blocks input beneath it.
    /// </summary>
    public void SetClick(bool clickable)
    {
        UICoverObject.SetActive(!clickable);
    }
	
    public InGameState inGameMenuState = InGameState.Game;
    public Camera uiCamera;
    
    
    
    void Start () {
    
    }
    
    void Update () {
    
    }
}
