// Stands in for the app store's billing: the products the store lists (sku and price text) and
// its purchase dialog. A purchase answers unpaid unless a test's own call sets Pays. Callbacks run
// at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Store
{
	public class Product
	{
		public string sku;
		// The store's price text in the player's currency, e.g. "$0.99".
		public string price;
	}

	public static class Billing
	{
		static readonly List<Product> products = new List<Product>();

		// Whether the device reaches the store.
		public static bool Connected = true;

		// Whether the person at the device pays at the purchase dialog; only a test sets it.
		public static bool Pays;

		public static void AddProduct(string sku, string price)
		{
			products.Add(new Product { sku = sku, price = price });
		}

		// Answers the listed products among skus.
		public static void QueryProducts(IEnumerable<string> skus, Action<List<Product>> callback, Action<string> error)
		{
			if (!Connected)
			{
				error("Billing service unavailable");
				return;
			}
			callback(products.Where(p => skus.Contains(p.sku)).ToList());
		}

		// Answers null when paid, else the reason.
		public static void Purchase(string sku, Action<string> callback)
		{
			if (!Connected || products.All(p => p.sku != sku))
			{
				callback(Connected ? "Item unavailable" : "Billing service unavailable");
				return;
			}
			callback(Pays ? null : "Purchase not paid");
		}

		public static void Reset()
		{
			products.Clear();
			Connected = true;
			Pays = false;
		}
	}
}
