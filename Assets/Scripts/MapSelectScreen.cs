using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map select screen: its cards, the Bowling Master masters the player has defeated (null when
/// none) and whether it is sliding.
/// </summary>
public class MapSelectScreen : MonoBehaviour
{
	public static MapSelectScreen Instance
	{
		get;
		private set;
	}

	public bool sliding;
	public List<LadderOpponentData> defeatedMasters;

	private void Awake()
	{
		Instance = this;
	}
}
