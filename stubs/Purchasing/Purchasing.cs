// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the products the game registers and answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
	public enum InitializationFailureReason { NoProductsAvailable }

	public interface IExtensionProvider { }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public sealed class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() => instance;
	}

	public sealed class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();
		ConfigurationBuilder() { }
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) { if (!ids.Contains(id)) ids.Add(id); return this; }
	}

	public sealed class ProductMetadata
	{
		internal ProductMetadata(string title, string price) { localizedTitle = title; localizedPriceString = price; }
		public string localizedTitle { get; }
		public string localizedPriceString { get; }
	}

	public sealed class Product
	{
		internal readonly string id;
		internal Product(string id, bool available)
		{
			this.id = id;
			availableToPurchase = available;
		}
		/// <summary>As the store lists it now.</summary>
		public ProductMetadata metadata => UnityPurchasing.listings.TryGetValue(id, out var m) ? m : new ProductMetadata(id, "");
		public bool availableToPurchase { get; }
		public string receipt { get; internal set; }
		public bool hasReceipt => !string.IsNullOrEmpty(receipt);
	}

	public sealed class ProductCollection
	{
		internal ProductCollection(Product[] all) { this.all = all; }
		public Product[] all { get; }
	}

	public sealed class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public static class UnityPurchasing
	{
		internal static bool paid;
		/// <summary>
		/// The host fills listings. A product missing from it shows its id as title and an empty
		/// price, where Unity IAP reads both from the store's catalog.
		/// </summary>
		internal static readonly Dictionary<string, ProductMetadata> listings = new Dictionary<string, ProductMetadata>();
		static int transactions;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			Engine.resets.Add(() => { paid = false; listings.Clear(); transactions = 0; });
		}

		/// <summary>The store answers in the next frame, as a real one answers later.</summary>
		static void Later(Action call) => Engine.Later(call);

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var ids = builder.ids.ToArray();
			Later(() =>
			{
				if (ids.Length == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
				// Every registered id comes back available here; in Unity IAP an id the store does
				// not know is listed with availableToPurchase false.
				var store = new Store(listener, Array.ConvertAll(ids, id => new Product(id, true)));
				listener.OnInitialized(store, store);
			});
		}

		sealed class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			internal Store(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }
			public ProductCollection products { get; }

			/// <summary>Fails as unpaid unless the host has set purchases to succeed; a paid product gets a receipt naming it.</summary>
			public void InitiatePurchase(string productId)
			{
				Product p = Array.Find(products.all, x => x.id == productId);
				bool pay = paid;
				Later(() =>
				{
					if (p == null || !pay) Debug.Log("Store: the purchase of " + productId + " failed (" + (p == null ? "unavailable" : "payment declined") + ")");
					if (p == null) listener.OnPurchaseFailed(new Product(productId, false), PurchaseFailureReason.ProductUnavailable);
					else if (!pay) listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
					else
					{
						p.receipt = $"{{\"Store\":\"StandIn\",\"TransactionID\":\"{++transactions}\",\"Payload\":\"{p.id}\"}}";
						listener.ProcessPurchase(new PurchaseEventArgs(p));
					}
				});
			}
		}
	}
}
