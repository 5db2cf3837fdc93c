/*
 * Shows the alert and hooks the end listener to the first TweenScale with a delay over one second.
 * When that tween finishes, time scale goes back to 1, game touches are cancelled and the listener
 * runs.
 */
using UnityEngine;

public class GameStartAlert : MonoBehaviour {

    public TweenScale[] scale;
    System.Action endLis;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Show(System.Action endListener)
    {
        gameObject.SetActive(true);
        endLis = endListener;
        scale = Helper.GetComponents<TweenScale>(gameObject);
        float maxDelay = 1f;
        for (int i = 0; i < scale.Length; i++)
        {
            if (scale[i].delay > maxDelay)
            {
                scale[i].onFinished = (UITweener ui) =>
                {
                    Time.timeScale = 1f;
                SingletonMonoBehaviour<InGameRoot>.instance.gameTouchManager.OnCancel();
                    if (endLis != null)
                        endLis();
                };
                // Only one tween gets the callback; if no tween has a delay above 1 second, the
                // listener is never called.
                break;
            }
        }
        
    }
}
