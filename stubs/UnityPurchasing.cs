// Stand-in for Unity IAP (billing), only what IAPManager calls. It answers unpaid: a purchase fails and a
// restore finds nothing, unless a test's own call sets AprobarEnPruebas.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public string transactionID;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> productos = new List<string>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType tipo)
		{
			productos.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Only a test sets it: the store then approves purchases.</summary>
		public static bool AprobarEnPruebas;

		/// <summary>
		/// Calls OnInitialized at once, inside Initialize, with one new Tienda as controller and
		/// another as extension provider. Unity IAP initializes asynchronously and reports to the
		/// listener later.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
			listener.OnInitialized(new Tienda(listener, builder.productos), new Tienda(listener, builder.productos));
	}

	class Tienda : IStoreController, IExtensionProvider, IAppleExtensions
	{
		static readonly List<Product> compradas = new List<Product>();
		readonly IStoreListener listener;
		readonly List<string> productos;

		public Tienda(IStoreListener listener, List<string> productos)
		{
			this.listener = listener;
			this.productos = productos;
		}

		public void InitiatePurchase(string productId)
		{
			Product p = new Product { definition = new ProductDefinition { id = productId }, transactionID = Guid.NewGuid().ToString() };
			if (!UnityPurchasing.AprobarEnPruebas || !productos.Contains(productId))
			{
				listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			compradas.Add(p);
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
		}

		public T GetExtension<T>() where T : class => this as T;

		public void RestoreTransactions(Action<bool> callback)
		{
			if (UnityPurchasing.AprobarEnPruebas)
			{
				compradas.ForEach(p => listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p }));
			}
			callback(true);
		}
	}
}
