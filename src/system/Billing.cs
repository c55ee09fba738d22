/*
 * Joins the server's billing list with Unity IAP. Init asks the server for billings, registers
 * each StoreId as a consumable and starts UnityPurchasing with this instance as listener;
 * OnInitialized keeps the controller and fills the offers to show. Purchase and ProcessPurchase
 * depend on that callback having run.
 */
using System.Collections.Generic;
using System.Linq;
using api;
using system.localization;
using system.stat;
using ui.managers;
using UnityEngine;
using UnityEngine.Purchasing;

namespace system
{
	public class Billing : IStoreListener
	{
		public static readonly Billing Instance = new Billing();

		private readonly List<StoreBillingItem> _available = new List<StoreBillingItem>();
		private List<R.ServerBilling> _serverBillings;
		private IStoreController _store;

		public void Init()
		{
			R.GetBillings(response =>
			{
				_serverBillings = response.ServerBillings;
				var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
				foreach (var billing in _serverBillings)
				{
					builder.AddProduct(billing.StoreId, ProductType.Consumable);
				}

				UnityPurchasing.Initialize(this, builder);
			}, error => Debug.Log("GetBillings failed: " + error));
		}

		public List<StoreBillingItem> GetAvailableBillings()
		{
			return _available;
		}

		/// <summary>
		/// _store is null until OnInitialized runs, so an earlier call throws
		/// NullReferenceException.
		/// </summary>
		public void Purchase(string storeId)
		{
			_store.InitiatePurchase(storeId);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			_store = controller;
			_available.Clear();
			// Kept: entries marked Show that the store also returned; a StoreId the store does not
			// know is dropped.
			_available.AddRange(_serverBillings
				.Where(billing => billing.Show && controller.products.WithID(billing.StoreId) != null)
				.Select(billing => new StoreBillingItem(controller.products.WithID(billing.StoreId), billing)));
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.Log("Store initialization failed: " + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var product = e.purchasedProduct;
			var item = _available.First(i => i.StoreId == product.definition.id);
			R.ProcessPayment(product, response =>
			{
				_store.ConfirmPendingPurchase(product);
				if (!response.Result)
				{
					MWindow.Notify(L.Wnd.Title.Rubyshop, L.OfTextUntranslated(response.Error));
					return;
				}

				StatEvents.Complete.Payment(item.StoreId, item.ServerBilling.Price);
				MWindow.RubiesPurchased(item);
			}, MWindow.RpcError);
			// Pending leaves the purchase open with the store; the server callback above closes it
			// with ConfirmPendingPurchase, whether or not the server accepted the payment.
			return PurchaseProcessingResult.Pending;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			MWindow.Notify(L.Wnd.Title.Rubyshop, L.OfTextUntranslated("Purchase failed: " + reason));
		}
	}
}
