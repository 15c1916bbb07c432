using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The number of a frame over the score rows.
/// </summary>
public class FrameNumberHUD : MonoBehaviour
{
	public Text number;

	public void Init(int frameIndex)
	{
		number.text = (frameIndex + 1).ToString();
	}
}
