using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the removal of ads through Unity IAP; a purchase or restore that goes through tells the game.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener {

	public JuegoManager juego;

	public const string ID_NO_ADS = "YOUR_NO_ADS_PRODUCT_ID";

	private IStoreController controller;
	private IExtensionProvider extensiones;

	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(ID_NO_ADS, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyNoAds() {
		if (controller == null) {
			Debug.Log("IAP no inicializado");
			return;
		}
		controller.InitiatePurchase(ID_NO_ADS);
	}

	public void RestorePurchases() {
		if (extensiones == null) {
			Debug.Log("IAP no inicializado");
			return;
		}
		extensiones.GetExtension<IAppleExtensions>().RestoreTransactions(resultado => Debug.Log("Restaurar compras: " + resultado));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		this.controller = controller;
		this.extensiones = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("IAP fallo al iniciar: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		juego.CompraIAPRealizada(e.purchasedProduct.definition.id, e.purchasedProduct.transactionID);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		Debug.Log("Compra fallida: " + product.definition.id + " " + reason);
	}
}
