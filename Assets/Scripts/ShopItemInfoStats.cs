/*
 * Shows an item's weight, speed and handling grades as rows of point images, switching one image
 * to the enabled sprite per grade point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemInfoStats : MonoBehaviour
{

    public Sprite disabledPoint;
    public Sprite enabledPoint;

    public Image[] weightStats;
    public Image[] speedStats;
    public Image[] handlingStats;

    public void UpdateStats(int weight, int speed, int handling)
    {
        base.gameObject.SetActive(true);
        SetPoints(weightStats, weight);
        SetPoints(speedStats, speed);
        SetPoints(handlingStats, handling);
    }

    /// <summary>
    /// The first "points" images get the enabled sprite and the others are left untouched. A
    /// negative value changes nothing, and a value larger than the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void SetPoints(Image[] pointImages, int points)
    {
        if(points < 0)
        {
            return;
        }
        for (int i = 0; i < points; i++)
        {
            pointImages[i].sprite = enabledPoint;
        }
    }

}
