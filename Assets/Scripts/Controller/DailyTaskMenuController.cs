/*
 * Back button: plays the back sound, blocks touches, targets the start menu and hides the daily
 * task menu.
 */
using UnityEngine;

public class DailyTaskMenuController : MonoBehaviour
{
    public void BackClick()
    {
        AudioManager.INSTANCE.Play("back");

        Menu.SetTouchable(false);

        Menu.targetMenu = MenuIndex.START;

        Menu.INSTANCE.dailytaskMenu.Hide();
    }
}
