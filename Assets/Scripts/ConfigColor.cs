/// <summary>
/// A colour of a config, each channel from 0 to 1.
/// </summary>
public class ConfigColor
{
	public double r;
	public double g;
	public double b;
}
