using UnityEngine;

/// <summary>
/// The ladder scene's screen.
/// </summary>
public class LadderScreen : MonoBehaviour
{
	/// <summary>
	/// The ladder to show, set before the ladder scene loads.
	/// </summary>
	public static LadderData currentLadder;
}
