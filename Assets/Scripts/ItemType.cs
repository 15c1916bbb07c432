/// <summary>
/// The kinds an item can be: a ball or a power-up.
/// </summary>
public enum ItemType
{
	Ball,
	PowerUp
}
