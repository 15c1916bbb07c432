using UnityEngine;

/// <summary>
/// MonoBehaviour with the game's checks.
/// </summary>
public class SuperMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// Logs message as an error when condition is false.
	/// </summary>
	public void Assert(bool condition, string message)
	{
		if (!condition)
		{
			Debug.LogError(message);
		}
	}
}
