using System;
using System.Collections.Generic;
using System.Linq;
using Store;

/// <summary>
/// The app store's products and purchases. On start it queries the store for the products of the
/// iaps config; purchases answer through OnPurchaseFinished(productId, error), error null when paid.
/// </summary>
public class InAppManager : Singleton<InAppManager>
{
	public event Action OnInitialized;
	public event Action OnQueryInventoryFinished;
	public event Action<string> OnQueryInventoryFailed;
	public event Action<string, string> OnPurchaseFinished;

	private List<IAPItem> products;

	private void Start()
	{
		List<string> skus = Singleton<UserDataManager>.Instance.config.iaps.iaps.Select(iap => iap.iapID).Distinct().ToList();
		Billing.QueryProducts(skus, found =>
		{
			products = found.Select(product => new IAPItem(product.sku, product.price)).ToList();
			if (OnInitialized != null)
			{
				OnInitialized();
			}
			if (OnQueryInventoryFinished != null)
			{
				OnQueryInventoryFinished();
			}
		}, error =>
		{
			if (OnQueryInventoryFailed != null)
			{
				OnQueryInventoryFailed(error);
			}
		});
	}

	public bool IsHandlerInitialized()
	{
		return products != null;
	}

	public List<IAPItem> GetProductList()
	{
		return products;
	}

	public void PurchaseProduct(IAPItem item)
	{
		Billing.Purchase(item.Identifier, error =>
		{
			if (OnPurchaseFinished != null)
			{
				OnPurchaseFinished(item.Identifier, error);
			}
		});
	}
}
