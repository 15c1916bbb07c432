using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintAndRouletteTests : ScreenTest
{
	[Fact]
	public void HintText_ShowsALocalisedHintOnEnable_RouletteSlot_ShowsColourAngleFillDigitsAndItemIcon()
	{
		string[] hints = { "Tilt the device to aim before you throw.", "Swipe in a curve to spin the ball.", "Power-ups help you out of a tight spot." };
		GameObject hint = new GameObject("Hint");
		Text text = hint.AddComponent<Text>();
		hint.AddComponent<HintText>();
		Assert.Contains(text.text, hints);
		text.text = null;
		hint.SetActive(false);
		hint.SetActive(true);
		Assert.Contains(text.text, hints);

		Sprite icon = new Sprite();
		Host.RegisterResource("ShopItemIcons/ball_basic", icon);
		RouletteSlot slot = new GameObject("Slot").AddComponent<RouletteSlot>();
		slot.quantityText = Ui<Text>(slot.transform);
		slot.itemIcon = Ui<Image>(slot.transform);
		slot.background = Ui<Image>(slot.transform);
		slot.Init(new Color(1f, 0f, 0f), 45f, 0.125f, new RouletteItemProperty { itemID = "ball_basic", amount = 250 });
		Assert.Equal(new Color(1f, 0f, 0f), slot.background.color);
		Assert.Equal(Quaternion.Euler(0f, 0f, 45f), slot.background.transform.localRotation);
		Assert.Equal(0.125f, slot.background.fillAmount);
		Assert.Equal("2\n5\n0\n", slot.quantityText.text);
		Assert.Same(icon, slot.itemIcon.sprite);
	}
}
