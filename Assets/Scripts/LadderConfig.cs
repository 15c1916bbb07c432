using System.Collections.Generic;

/// <summary>
/// The ladders config (Resources/Configs/ladders).
/// </summary>
public class LadderConfig
{
	public List<LadderConfigData> ladders;

	public LadderConfigData GetLadderById(string id)
	{
		return ladders.Find(ladder => ladder.id == id);
	}
}
