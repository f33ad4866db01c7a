using UnityEngine;

/// <summary>
/// Fits the canvases to tall screens and opens the rate and social pages.
/// </summary>
public static class UtilsGenerales {

	private const string URL_RATE = "YOUR_STORE_PAGE_URL";
	private const string URL_FACEBOOK = "YOUR_FACEBOOK_PAGE_URL";
	private const string URL_INSTAGRAM = "YOUR_INSTAGRAM_PAGE_URL";
	private const string URL_TWITTER = "YOUR_TWITTER_PAGE_URL";

	/// <summary>
	/// On a screen taller than 2:1 (iPhone X and later) the canvas shrinks to the 2:1 part, clear of
	/// the notch; on other screens nothing changes.
	/// </summary>
	public static void PrepararCanvasIphone10(Camera camara, Canvas canvas) {
		float proporcion = (float)Screen.height / Screen.width;
		if (proporcion > 2f) {
			float escala = 2f / proporcion;
			Vector3 s = canvas.transform.localScale;
			canvas.transform.localScale = new Vector3(s.x * escala, s.y * escala, s.z);
		}
	}

	public static void GoToRate() {
		Application.OpenURL(URL_RATE);
	}

	public static void GoToFacebook() {
		Application.OpenURL(URL_FACEBOOK);
	}

	public static void GoToInstagram() {
		Application.OpenURL(URL_INSTAGRAM);
	}

	public static void GoToTwitter() {
		Application.OpenURL(URL_TWITTER);
	}
}
