/*
 * Shows the gift box button only while GiftBox's current index is below showGiftNumber, and Update
 * rechecks this every second. Clicking opens the gift, or hides the button once no gift is left to
 * show.
 */
using UnityEngine;
using System.Collections;

public class CrkGiftBoxButton : MonoBehaviour {

    static CrkGiftBoxButton INSTANCE;
    bool isStart;
    Transform parent;

    void Awake()
    {
        INSTANCE = this;
        parent = transform.parent;
    }
    // Use this for initialization
    void Start () {
        CheckShow();
    }
    public void CheckShow()
    {
        int index = GiftBox.INSTANCE.ShowGiftIndex();
        if (index <= GiftBox.INSTANCE.showGiftNumber - 1)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
    /// <summary>
    /// Starting at -20 and -1 lets both timed checks run on the first frames rather than after a
    /// full interval.
    /// </summary>
    float lastShowTime = -20f;
    float lastShowTime1 = -1f;
	// Update is called once per frame
	void Update () {
        if (Time.time - lastShowTime1 > 1f)
        {
            lastShowTime1 = Time.time;
            CheckShow();
        }

        if (Time.time - lastShowTime > 20f)
        {
            lastShowTime = Time.time;

            // The Jump coroutine starts only when the parent sits near the local origin and its
            // scale's squared length is within 0.2 of 3, as with a scale of (1,1,1).
            if (parent.localPosition.sqrMagnitude < 0.5f)
            {
                if (Mathf.Abs(parent.localScale.sqrMagnitude - 3f) < 0.2f)
                {
                    StartCoroutine("Jump");
                }
            }
        }
    }
    IEnumerator Jump()
    {
        yield return new WaitForSeconds(3f);
    }

    void OnDisable()
    {
    }

    void OnClickBuy()
    {
        int index = GiftBox.INSTANCE.ShowGiftIndex();
        if (index <= GiftBox.INSTANCE.showGiftNumber - 1)
            GiftBox.INSTANCE.ShowGift();
        else
        gameObject.SetActive(false);
    }
}
