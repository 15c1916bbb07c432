using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One frame of a player's score row: its balls (X for a strike, / for a spare) and the running
/// total once the frame has a ball. The last frame's prefab has three ball texts.
/// </summary>
public class FrameScoreHUD : MonoBehaviour
{
	public Text[] balls;
	public Text total;

	private int frameIndex;
	private bool mine;

	public void Init(int frameIndex, bool mine)
	{
		this.frameIndex = frameIndex;
		this.mine = mine;
		Refresh();
	}

	public void Refresh()
	{
		BowlingGame game = GameManager.Instance.CurrentGame;
		List<int> thrown = game.GetThrows(mine, frameIndex);
		int standing = 10;
		bool firstOfRack = true;
		for (int i = 0; i < balls.Length; i++)
		{
			if (i >= thrown.Count)
			{
				balls[i].text = string.Empty;
				continue;
			}
			int pins = thrown[i];
			balls[i].text = pins == standing ? (firstOfRack ? "X" : "/") : pins.ToString();
			standing -= pins;
			firstOfRack = standing == 0;
			if (firstOfRack)
			{
				standing = 10;
			}
		}
		total.text = thrown.Count > 0 ? game.GetFrameScores(mine, frameIndex + 1, null).ToString() : string.Empty;
	}
}
