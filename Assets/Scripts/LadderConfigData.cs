using System;

/// <summary>
/// One ladder of the ladders config: its name key, art (file names under the resources folder
/// prefix), colours and end date.
/// </summary>
public class LadderConfigData
{
	public string id;
	public string name;
	public string resources;
	public string portrait;
	public string banner;
	public string icon;
	public ConfigColor barColor;
	public ConfigColor frameColor;
	public DateTime endDate;
}
