/*
 * Sets up one roulette wedge. The background is tinted and rotated, and its fill amount sets the
 * wedge size. The reward item's shop icon is loaded from its config, and the amount is written
 * vertically.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteSlot : MonoBehaviour
{
    public Text quantityText;
    public Image itemIcon;
    public Image background;

    RouletteItemConfig rewardItem;

    public void Init(Color backgroundColor, float angle, float fillAmount, RouletteItemProperty reward)
    {
        background.color = backgroundColor;
        background.transform.localRotation = Quaternion.Euler(0, 0, angle);
        background.fillAmount = fillAmount;

        BowlingData.ItemData itemData = Singleton<UserDataManager>.Instance.config.itemsData.GetItemData(reward.itemID);
        Sprite icon = Resources.Load<Sprite>("ShopItemIcons/" + itemData.image);
        if (icon != null)
            itemIcon.sprite = icon;

        string text = string.Empty;

        // Each digit is followed by a newline so the number reads top to bottom; amount 150
        // becomes "1\n5\n0\n".
        foreach (char c in reward.amount.ToString())
        {
            text += c + "\n";
        }

        quantityText.text = text;
    }
}
