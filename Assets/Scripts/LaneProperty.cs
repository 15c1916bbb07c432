/// <summary>
/// The properties of a lane, read from the items' properties config.
/// </summary>
public class LaneProperty
{
	public string id;
}
