using System.Collections;
using UnityEngine;

/// <summary>
/// Asks the game's server for the start-up info and hands it to the game; on an error it hands null,
/// which keeps the current settings.
/// </summary>
public class InfoManager : MonoBehaviour {

	public JuegoManager juego;

	public string url = "YOUR_INFO_SERVER_URL";

	void Start () {
		// A purchase that removed the ads stays in force, so the server is not asked then.
		if (ConfigManager.CargarConfig().PubliActiva) {
			StartCoroutine(PedirInfo());
		}
	}

	IEnumerator PedirInfo () {
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error)) {
			juego.RespuestaGetInfo(LitJson.JsonMapper.ToObject<InfoInicial>(www.text));
		} else {
			Debug.Log("GetInfo: " + www.error);
			juego.RespuestaGetInfo(null);
		}
	}
}
