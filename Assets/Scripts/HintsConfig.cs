using System.Collections.Generic;

/// <summary>
/// The hints config (Resources/Configs/hints): each hint's "text" is a localisation key.
/// </summary>
public class HintsConfig
{
	public List<Dictionary<string, string>> hintProperties;
}
