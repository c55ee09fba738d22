// Stand-in for Unity IAP, the store's billing service (UnityEngine.Purchasing): UnityPurchasing.Initialize,
// ConfigurationBuilder, StandardPurchasingModule, IStoreListener, IStoreController, Product and their types.
// There is no store here. Initialize answers OnInitialized on the next frame (Frames.Run) with the products it was
// given, each carrying metadata made from its id: title and description the id, price 0.99 USD.
// Every purchase fails as unpaid: OnPurchaseFailed(product, PaymentDeclined) on the next frame (ProductUnavailable
// for an unknown id). Only a test makes one succeed: StandardPurchasingModule.PayNextPurchaseForTest() lets the next
// purchase through, which gives the product a transactionID and a receipt (its Payload the product id) and calls
// ProcessPurchase on the next frame. Nothing in the game or the host calls it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable,
		PaymentDeclined,
		Unknown
	}

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(string productId);

		void ConfirmPendingPurchase(Product product);
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
		}

		public string id { get; private set; }

		public string storeSpecificId { get; private set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }

		public string localizedTitle { get; internal set; }

		public string localizedDescription { get; internal set; }

		public string isoCurrencyCode { get; internal set; }

		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata {
				localizedTitle = definition.id,
				localizedDescription = definition.id,
				localizedPrice = 0.99m,
				localizedPriceString = "$0.99",
				isoCurrencyCode = "USD"
			};
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		public string transactionID { get; internal set; }

		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal ProductCollection(Product[] all)
		{
			this.all = all;
		}

		public Product[] all { get; private set; }

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule Module = new StandardPurchasingModule();
		internal static bool payNext;

		public static StandardPurchasingModule Instance()
		{
			return Module;
		}

		// For tests only: the next purchase is paid.
		public static void PayNextPurchaseForTest()
		{
			payNext = true;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			Products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var controller = new Controller(listener, builder.Products.Select(d => new Product(d)).ToArray());
			Frames.Later.Add(() => listener.OnInitialized(controller, controller));
		}

		class Controller : IStoreController, IExtensionProvider
		{
			readonly IStoreListener _listener;
			int _transactions;

			public Controller(IStoreListener listener, Product[] all)
			{
				_listener = listener;
				products = new ProductCollection(all);
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(string productId)
			{
				var product = products.WithID(productId);
				if (product == null) {
					Frames.Later.Add(() => _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
					return;
				}
				if (!StandardPurchasingModule.payNext) {
					Frames.Later.Add(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
					return;
				}
				StandardPurchasingModule.payNext = false;
				_transactions++;
				product.transactionID = "test-transaction-" + _transactions;
				product.receipt = "{\"Store\":\"test\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + productId + "\"}";
				Frames.Later.Add(() => _listener.ProcessPurchase(new PurchaseEventArgs(product)));
			}

			public void ConfirmPendingPurchase(Product product)
			{
			}
		}
	}
}
