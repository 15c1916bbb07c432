using System.Collections.Generic;
using Belvinia;
using UnityEngine;

/// <summary>
/// The maps config (Resources/Configs/maps): one map per arena, in arena order.
/// </summary>
public class MapsConfig
{
	public List<MapData> maps;

	public void FromJson(string json)
	{
		BelviniaSerializer.FromDictionary(this, (Dictionary<string, object>)JSONConverter.ToObject(json));
		Debug.Log("Maps loaded: " + maps.Count);
	}
}
