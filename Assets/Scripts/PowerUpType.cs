/// <summary>
/// Three kinds of power-up, named Speed, Spin and Power.
/// </summary>
public enum PowerUpType
{
	Speed,
	Spin,
	Power
}
