using UnityEngine;

/// <summary>
/// A card of the map select screen; its canvas group fades it.
/// </summary>
public class LevelCardItem : MonoBehaviour
{
	public CanvasGroup canvasGroup;
}
