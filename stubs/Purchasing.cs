// Stand-in for Unity's in-app purchasing API (UnityEngine.Purchasing) and the app store behind it,
// with only the members the game calls. There is no store here: it answers unpaid, a purchase
// fails and a restore finds nothing, unless a test's own call sets `test_paid`.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(System.Action<bool> callback);
	}

	public class ProductMetadata
	{
		/// <summary>
		/// Every product reports this fixed price, where Unity IAP gives the price the store
		/// returns.
		/// </summary>
		public string localizedPriceString = "$1.99";
	}
	public class Product
	{
		internal string id;
		public ProductMetadata metadata = new ProductMetadata();
	}
	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.Find(p => p.id == id); }
	}
	public class PurchaseEventArgs { }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}
	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public void AddProduct(string id, ProductType type) { products.all.Add(new Product { id = id }); }
	}

	public static class UnityPurchasing
	{
		// Only a test's own call sets this; nothing else can make the store answer paid.
		public static bool test_paid;

		/// <summary>
		/// OnInitialized runs right inside this call, while Unity IAP answers later, once the store
		/// has replied.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			store s = new store { listener = listener, products = builder.products };
			listener.OnInitialized(s, s);
		}

		class store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(string productId)
			{
				System.Console.WriteLine("store: purchase of " + productId + (test_paid ? " paid" : " declined"));
				if (test_paid) listener.ProcessPurchase(new PurchaseEventArgs());
				else listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions(System.Action<bool> callback)
			{
				System.Console.WriteLine("store: " + (test_paid ? "purchases restored" : "nothing to restore"));
				if (test_paid)
				{
					foreach (Product product in products.all) listener.ProcessPurchase(new PurchaseEventArgs());
				}
				callback(true);
			}
		}
	}
}
