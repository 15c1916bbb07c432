/// <summary>
/// Display properties of a shop item, read from the items config.
/// </summary>
public class ItemProperty
{
	public string image;
	public string displayName;
	public string shopType;
}
