/// <summary>
/// Six ball kinds, each a named constant numbered from zero in order.
/// </summary>
public enum BallType
{
	Normal,
	Slim,
	Disco,
	Ice,
	Glass,
	Thunder
}
