/*
 * Grants the daily bonus when OK is clicked: it hides the bonus menu and picks a reward from the
 * profile's current day. The reward is cash, gold or both, followed by a top bar money refresh, or
 * a final message on the last slot.
 */
using UnityEngine;

public class DailyBonusController : MonoBehaviour
{
    public void OKClick()
    {
        Menu.SetTouchable(false);

        Menu.INSTANCE.dailyBonusMenu.Hide();

        // Day 1 maps to slot 0, days 5 and above all land on slot 4, and day 0 or below falls to
        // slot 0.
        int day = Mathf.Clamp(Profile.currentDay - 1, 0, 4);

        switch (day)
        {
            case 0:
                Profile.UpdateCash(1000);
                Menu.INSTANCE.topbar.UpdateMoney();

                break;
            case 1:
                Profile.UpdateCash(2000);
                Menu.INSTANCE.topbar.UpdateMoney();

                break;
            case 2:
                Profile.UpdateGold(5);
                Menu.INSTANCE.topbar.UpdateMoney();

                break;
            case 3:
                Profile.UpdateCash(2000);
                Profile.UpdateGold(5);
                Menu.INSTANCE.topbar.UpdateMoney();

                break;
            case 4:
                MessageBox.INSTANCE.Show(MessageBox.TAG_DAILY_BONUS_FINAL);

                break;
        }
    }
}
