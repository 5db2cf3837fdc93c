/*
 * Drives one row of the daily task panel: it slides and fades the row in and out, and Refresh
 * fills its labels and chooses a button from the task type and today's profile counters.
 * CheckTweener adds the tweeners the first time any show or hide runs. The row's position at that
 * moment becomes the resting spot that every slide is measured from. Claim and go clicks are
 * passed, with the row's type, to delegates the owner assigns. A row without a claim button skips
 * the button handling and Refresh.
 */
using Lantevan.Tools;
using UnityEngine;

public class DailyTaskItem : MonoBehaviour
{
    /// <summary>
    /// The ordinal picks both the branch and the table slot: values before Mission_1 are enemy
    /// tasks, values before Video are missions, values before Offerwall are the video task, and the
    /// rest are the offerwall task.
    /// </summary>
    [HideInInspector]
    public DailyTaskType type;

    public UILabel rewardLabel;
    public UILabel introLabel;
    public UILabel progLabel;

    public UISimpleButton claimBtn;
    public UISimpleButton goBtn;

    /// <summary>
    /// 背景图片, 用于渐变表示进度 100%
    /// </summary>
    public UISprite bg;

    /// <summary>
    /// 动画指针
    /// </summary>
    private TweenUIAlpha bgAlphaTweener;

    /// <summary>
    /// The type argument tells the owner which row's button was clicked.
    /// </summary>
    public delegate void DailyTaskTypeDelegate(DailyTaskType type);

    public DailyTaskTypeDelegate claimBtnClickDelegate;
    public DailyTaskTypeDelegate goBtnClickDelegate;

    /* 
     * UI 动画指针
     */

    private TweenPosition posTweener;
    private TweenUIPanel alphaTweener;

    /* 
     * ==============================================================================
     */

    private Vector3 startPos;

    /// <summary>
    /// The go button is subscribed under the same check, so it must be assigned whenever the claim
    /// button is.
    /// </summary>
    void Awake()
    {
        if (claimBtn == null)
            return;

        claimBtn.clickDelegate += ClaimClick;
        goBtn.clickDelegate += GoClick;
    }

    /// <summary>
    /// checkTweener
    /// 在初始时初始化动画指针
    /// </summary>
    private void CheckTweener()
    {
        // posTweener doubles as the initialised flag; both tweeners are added together and start
        // disabled so nothing moves until a show or hide configures and plays them.
        if (posTweener == null)
        {
            // Captured only once, so later layout moves do not update the resting spot.
            startPos = transform.localPosition;

            posTweener = gameObject.AddComponent<TweenPosition>();
            posTweener.enabled = false;

            alphaTweener = gameObject.AddComponent<TweenUIPanel>();
            alphaTweener.enabled = false;
        }
    }

    /// <summary>
    /// Shows the without animation.
    /// </summary>
    public void ShowWithoutAnim()
    {
        // Makes the row visible with no motion: both tweeners get resting-position and
        // full-opacity starts, are reset and stay disabled.
        CheckTweener();

        gameObject.SetActive(true);

        posTweener.from = startPos;
        alphaTweener.from = 1f;

        posTweener.ResetFactor();
        alphaTweener.ResetFactor();

        posTweener.enabled = false;
        alphaTweener.enabled = false;
    }

    /// <summary>
    /// Shows the delay.
    /// 显示当日任务时执行此动画
    /// 从右向左渐显
    /// 延时根据任务类型执行 
    /// </summary>
    /// <param name="delay">Delay.</param>
    public void ShowDelay(float delay)
    {
        CheckTweener();

        gameObject.SetActive(true);

        // The row starts 1500 units right of the rest spot and slides left into it; with startPos
        // x = 0 it moves from 1500 to 0 over 0.4 s after the delay.
        posTweener.from = startPos + new Vector3(1500f, 0, 0); ;
        posTweener.to = startPos;
        posTweener.delay = delay;
        posTweener.duration = 0.4f;
        posTweener.method = UITweener.Method.EaseInOut;
        posTweener.ResetFactor();
        // ResetStart makes the delay count from this call rather than from an earlier play of the
        // same tweener.
        posTweener.ResetStart();
        posTweener.Play(true);

        alphaTweener.from = 0f;
        alphaTweener.to = 1f;
        alphaTweener.delay = delay;
        alphaTweener.duration = 0.5f;
        alphaTweener.method = UITweener.Method.Linear;
        alphaTweener.ResetFactor();
        alphaTweener.ResetStart();
        // The 0.5 s fade outlasts the 0.4 s slide, so ShowEnd is called after the row has settled.
        alphaTweener.callWhenFinished = "ShowEnd";
        alphaTweener.eventReceiver = gameObject;
        alphaTweener.Play(true);
    }

    /// <summary>
    /// Show this instance.
    /// 显示过期任务和完成的任务列表时执行
    /// </summary>
    public void Show()
    {
        // Same entrance as ShowDelay, but with no delay, so every row shown this way enters
        // together.
        CheckTweener();

        gameObject.SetActive(true);

        posTweener.from = startPos + new Vector3(1500f, 0, 0); ;
        posTweener.to = startPos;
        posTweener.delay = 0f;
        posTweener.duration = 0.4f;
        posTweener.method = UITweener.Method.EaseInOut;
        posTweener.ResetFactor();

        posTweener.Play(true);

        alphaTweener.from = 0f;
        alphaTweener.to = 1f;
        alphaTweener.delay = 0f;
        alphaTweener.duration = 0.5f;
        alphaTweener.method = UITweener.Method.Linear;
        alphaTweener.ResetFactor();
        alphaTweener.callWhenFinished = "ShowEnd";
        alphaTweener.eventReceiver = gameObject;

        alphaTweener.Play(true);
    }

    /// <summary>
    /// 隐藏执行动画
    /// 关闭面板触发
    /// </summary>
    public void Hide()
    {
        // The buttons are disabled first so a click can't land while the row slides out.
        if (claimBtn != null)
        {
            claimBtn.SetEnabled(false);
            goBtn.SetEnabled(false);
        }

        CheckTweener();

        // The slide starts from wherever the row is now, so a hide begun mid-entrance doesn't
        // jump, and it ends 1500 units left of the rest spot.
        posTweener.from = transform.localPosition;
        posTweener.to = startPos + new Vector3(-1500f, 0, 0);
        posTweener.delay = 0f;
        posTweener.duration = 0.4f;
        posTweener.method = UITweener.Method.EaseInOut;
        posTweener.ResetFactor();
        posTweener.Play(true);

        alphaTweener.from = 1f;
        alphaTweener.to = 0f;
        alphaTweener.delay = 0f;
        alphaTweener.duration = 0.3f;
        alphaTweener.method = UITweener.Method.Linear;
        alphaTweener.ResetFactor();
        // HideEnd deactivates the row when the 0.3 s fade ends, slightly before the 0.4 s slide
        // would, while the row is already fully transparent.
        alphaTweener.callWhenFinished = "HideEnd";
        alphaTweener.eventReceiver = gameObject;
        alphaTweener.Play(true);
    }

    /// <summary>
    /// Hides the delay.
    /// 可关闭的列表中点击关闭执行动画
    /// </summary>
    /// <param name="delay">Delay.</param>
    public void HideDelay(float delay)
    {
        if (claimBtn != null)
        {
            claimBtn.SetEnabled(false);
            goBtn.SetEnabled(false);
        }

        CheckTweener();

        // A quicker exit than Hide (0.3 s slide, 0.2 s fade) with a per-row delay that ResetStart
        // counts from this call.
        posTweener.from = transform.localPosition;
        posTweener.to = startPos + new Vector3(-1500f, 0, 0);
        posTweener.duration = 0.3f;
        posTweener.delay = delay;
        posTweener.method = UITweener.Method.EaseInOut;
        posTweener.ResetStart();
        posTweener.ResetFactor();
        posTweener.Play(true);

        alphaTweener.from = 1f;
        alphaTweener.to = 0f;
        alphaTweener.duration = 0.2f;
        alphaTweener.method = UITweener.Method.Linear;
        alphaTweener.delay = delay;
        alphaTweener.ResetStart();
        alphaTweener.ResetFactor();
        // With no finish callback, the row stays active after the fade, only transparent and off
        // to the left.
        alphaTweener.callWhenFinished = string.Empty;
        alphaTweener.eventReceiver = null;

        alphaTweener.Play(true);
    }

    /// <summary>
    /// The show fades name this as their finish callback; it does nothing.
    /// </summary>
    public void ShowEnd()
    {
    }

    /// <summary>
    /// Called by Hide's fade when it finishes; deactivating here is what removes the row after
    /// hiding.
    /// </summary>
    public void HideEnd()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Refresh this instance.
    /// 界面开启时刷新 根据任务的完成进度显示 
    /// </summary>
    public void Refresh()
    {
        // Both buttons start hidden, and each branch below re-shows only the one that applies.
        if (claimBtn == null)
            return;

        claimBtn.gameObject.SetActive(false);
        goBtn.gameObject.SetActive(false);

        // Enemy types come first in the enum, so the raw ordinal indexes the enemy tables
        // directly.
        int index = (int)type;

        bool enableBg = false;

        if (index < (int)DailyTaskType.Mission_1)
        {
            // Enemy

            int get = Constants.DAILYTASK_ENEMY_GET[index];
            int require = Constants.DAILYTASK_ENEMY_REQUIRE[index];
            int progress = Profile.todayEnemyKill;

            rewardLabel.text = get + "C";
            introLabel.text = "杀死" + require + "个赛特";
            
            
            
            // A stored index of 4 or more hides the progress label and leaves the claim button
            // hidden, so only the reward and description show.
            if (Profile.todayEnemyDailyTaskIndex >= 4)
                progLabel.gameObject.SetActive(false);
            else
            {
                claimBtn.gameObject.SetActive(true);
                progLabel.gameObject.SetActive(true);
                // The label reads progress/require: 7 kills against 10 shows 7/10 with claim
                // disabled, while 10/10 or more enables claim and starts the background pulse.
                progLabel.text = progress + "/" + require;

                if (progress >= require)
                {
                    claimBtn.SetEnabled(true);
                    enableBg = true;
                }
                else
                {
                    claimBtn.SetEnabled(false);
                }
            }
        }
        else if (index < (int)DailyTaskType.Video)
        {
            // Mission
            index = index - (int)DailyTaskType.Mission_1;

            // index was rebased by subtracting Mission_1, so a type two past Mission_1 reads slot
            // 2 of the mission tables.
            int get = Constants.DAILYTASK_MISSION_GET[index];
            int require = Constants.DAILYTASK_MISSION_REQUIRE[index];
            int progress = Profile.todayMissionFinished;

            rewardLabel.text = get + "G";
            introLabel.text = "完成" + require + "个任务";

            // Same cutoff of 4 as the enemy branch, checked against the mission counter.
            if (Profile.todayMissionDailyTaskIndex >= 4)
                progLabel.gameObject.SetActive(false);
            else
            {
                claimBtn.gameObject.SetActive(true);
                progLabel.gameObject.SetActive(true);
                progLabel.text = progress + "/" + require;

                if (progress >= require)
                {
                    claimBtn.SetEnabled(true);
                    enableBg = true;
                }
                else
                {
                    claimBtn.SetEnabled(false);
                }
            }
        }
        else if (index < (int)DailyTaskType.Offerwall)
        {
            // Video
            int get = Constants.DAILYTASK_VIDEO_GET;

            rewardLabel.text = get + "G";

            // 观看后
            if (Profile.todayVideoDailyTaskWatched)
            {
                // claim
                claimBtn.gameObject.SetActive(true);
                // Once today's video counts as watched, the claim button replaces go and is
                // clickable at once.
                claimBtn.SetEnabled(true);
                enableBg = true;
            }
            else
            {
                // go
                if (VungleAndroidPlugin.isVideoAvailable)
                {
                    // While the video is unwatched, go is shown either way but is clickable only
                    // when the video plugin reports a video available.
                    goBtn.gameObject.SetActive(true);
                    goBtn.SetEnabled(true);
                }
                else
                {
                    goBtn.gameObject.SetActive(true);
                    goBtn.SetEnabled(false);
                }
            }
        }
        else
        {
            // Offerwall
            int get = Constants.DAILYTASK_OFFERWALL_GET;

            rewardLabel.text = get + "G";

            // 观看后
            if (Profile.todayOfferwallDailyTaskFinished)
            {
                // claim
                claimBtn.gameObject.SetActive(true);
                claimBtn.SetEnabled(true);
                enableBg = true;
            }
            else
            {
                // go
                goBtn.gameObject.SetActive(true);
                // The offerwall go button is clickable with no availability check.
                goBtn.SetEnabled(true);
            }
        }

        /* 
         * 显示动画与否的状态更改 
         * 完成的任务切换至动画
         * 未完成的任务恢复状态
         */
        if (enableBg)
        {
            // The pulse tweener is created once on the background sprite and reused across
            // refreshes.
            if (bgAlphaTweener == null)
            {
                bgAlphaTweener = bg.gameObject.AddComponent<TweenUIAlpha>();
            }

            // Claimable rows pulse the background alpha between 0.12 and 0.4, taking 0.6 s each
            // way.
            bgAlphaTweener.from = 0.12f;
            bgAlphaTweener.to = 0.4f;
            bgAlphaTweener.duration = 0.6f;
            bgAlphaTweener.method = UITweener.Method.Linear;
            bgAlphaTweener.style = UITweener.Style.PingPong;
            bgAlphaTweener.ResetFactor();
            bgAlphaTweener.Play(true);
        }
        else
        {
            // Rows that can't be claimed sit at a steady 0.12, the low end of the pulse.
            bg.alpha = 0.12f;

            if (bgAlphaTweener != null)
            {
                // The tweener is disabled rather than removed, so the next claimable refresh can
                // reuse it.
                bgAlphaTweener.enabled = false;
            }
        }
    }

    /// <summary>
    /// The click reaches the owner only if a callback is assigned; otherwise it is dropped.
    /// </summary>
    private void ClaimClick()
    {
        if (claimBtnClickDelegate != null)
        {
            claimBtnClickDelegate(type);
        }
    }

    private void GoClick()
    {
        if (goBtnClickDelegate != null)
        {
            goBtnClickDelegate(type);
        }
    }
}
