using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows and removes the bottom banner from Google Mobile Ads.
/// </summary>
public class AdmobManager : MonoBehaviour {

	private BannerView bannerView;

	//PRODUCCION
	//XX-AAA-XXXXXXXX~CCCCCCCCCC
	private string ID_APLICACION_ANDROID = "YOUR_ADMOB_ANDROID_APP_ID";
	private string ID_APLICACION_IOS = "YOUR_ADMOB_IOS_APP_ID";
	//XX-AAA-XXXXXXXX/YYYYYYYYYY
	private string ID_BLOQUE_DE_ANUNCIOS_ANDROID = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	private string ID_BLOQUE_DE_ANUNCIOS_IOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";

	public void Start() {
		
		// Only the Android app id is used at start-up, on every platform.
		string appId = ID_APLICACION_ANDROID;
		MobileAds.Initialize(appId);

	}

	/// <summary>
	/// With mostrarBaner false nothing is requested and no banner is created.
	/// </summary>
	public void MostrarAdmob(bool mostrarBaner) {

		if(!mostrarBaner) {
			Debug.Log("KAKAK");
			return;
		}


		Debug.Log("KEKEK");
		MostrarBanner();
	}



	void MostrarBanner() {
		
		//IDENTIFICADOR DE BLOQUE DE ANUNCIOS
		string ID_BLOQUE_DE_ANUNCIOS = ID_BLOQUE_DE_ANUNCIOS_ANDROID;

		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(ID_BLOQUE_DE_ANUNCIOS, AdSize.Banner, AdPosition.Bottom);
		
		
		
		
		// Load a banner ad.
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Does nothing when no banner was created; the reference is kept after Destroy.
	/// </summary>
	public void QuitarBanner() {
		if (bannerView != null) {
			bannerView.Destroy ();
		}
	}
}
