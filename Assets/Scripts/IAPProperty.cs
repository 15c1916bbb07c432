/// <summary>
/// One entry of the iaps config: the store product it sells (iapID), its name key, icon, currency
/// tab (type) and the items it grants.
/// </summary>
public class IAPProperty
{
	public string iapID;
	public string name;
	public string image;
	public string type;
	public IAPItemProperty[] items;
}
