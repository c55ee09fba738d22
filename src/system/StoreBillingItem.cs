/*
 * Pairs a store Product with the server's billing entry; StoreId comes from the server entry.
 */
using api;
using UnityEngine.Purchasing;

namespace system
{
	public class StoreBillingItem
	{
		public readonly Product StoreProduct;
		public readonly R.ServerBilling ServerBilling;

		public StoreBillingItem(Product storeProduct, R.ServerBilling serverBilling)
		{
			StoreProduct = storeProduct;
			ServerBilling = serverBilling;
		}

		public string StoreId
		{
			get { return ServerBilling.StoreId; }
		}
	}
}
