/// <summary>
/// One map of the maps config: its lane and the frames of a game on it.
/// </summary>
public class MapData
{
	public string laneId;
	public int framesCount;
	public LaneProperty laneProperty;
}
