using System.Collections.Generic;

/// <summary>
/// The iaps config (Resources/Configs/iaps).
/// </summary>
public class IAPConfig
{
	public List<IAPProperty> iaps;

	public List<IAPProperty> GetAllItemsByType(string type)
	{
		return iaps.FindAll(iap => iap.type == type);
	}
}
