/*
 * Switches one daily bonus entry between looks: checked shows the bottom sprite and corners with
 * white labels, and unchecked hides them and dims both labels to translucent grey.
 */
using UnityEngine;

public class DailyBonusItem : MonoBehaviour
{
    public UISprite bottom;
    public UILabel dayLabel;
    public UILabel getLabel;
    public GameObject corners;

    private static Color uncheckedColor = new Color(0.7f, 0.7f, 0.7f, 0.4f);

    public void SetCheck()
    {
        bottom.gameObject.SetActive(true);

        corners.SetActive(true);

        dayLabel.color = Color.white;
        getLabel.color = Color.white;
    }

    public void ReleaseCheck()
    {
        bottom.gameObject.SetActive(false);

        corners.SetActive(false);

        dayLabel.color = uncheckedColor;
        getLabel.color = uncheckedColor;
    }
}
