/// <summary>
/// Kinds of lane; Normal is the only one defined here.
/// </summary>
public enum LaneType
{
	Normal
}
