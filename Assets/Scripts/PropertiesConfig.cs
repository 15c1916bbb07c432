using System.Collections.Generic;
using Belvinia;

/// <summary>
/// The items' properties config (Resources/Configs/itemsProperties): the lanes' properties.
/// </summary>
public class PropertiesConfig
{
	public List<LaneProperty> lanes;

	public void FromJson(string json)
	{
		BelviniaSerializer.FromDictionary(this, (Dictionary<string, object>)JSONConverter.ToObject(json));
	}

	/// <summary>
	/// The lane with the given id, or null.
	/// </summary>
	public LaneProperty GetLaneProperties(string laneId)
	{
		return lanes.Find(lane => lane.id == laneId);
	}
}
