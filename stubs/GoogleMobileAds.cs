// Stand-in for Google Mobile Ads (ads service): the banner that LoadAd would show is printed, and so is its removal.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
		}
	}

	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition posicion;

		public BannerView(string adUnitId, AdSize tamano, AdPosition posicion)
		{
			this.adUnitId = adUnitId;
			this.posicion = posicion;
		}

		public void LoadAd(AdRequest request) => Debug.Log("Banner " + adUnitId + " mostrado: " + posicion);

		public void Destroy() => Debug.Log("Banner " + adUnitId + " quitado");
	}
}
