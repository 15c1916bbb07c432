public enum LaneType
{
	Normal
}
