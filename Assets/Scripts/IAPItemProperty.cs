/// <summary>
/// An item an IAP grants: amount × discountMultiplier of itemID.
/// </summary>
public class IAPItemProperty
{
	public string itemID;
	public int amount;
	public double discountMultiplier;
}
