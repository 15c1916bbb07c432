using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of a ladder card's back: a master the player defeated.
/// </summary>
public class LadderOpponentItemUI : MonoBehaviour
{
	public Text opponentName;
	public Text score;

	/// <summary>
	/// The row shows the master; the ladder is the card's own.
	/// </summary>
	public void InitDefeatedData(LadderData ladder, LadderOpponentData master)
	{
		opponentName.text = master.name;
		score.text = master.score.ToString("N0");
	}
}
