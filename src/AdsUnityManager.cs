/*
 * Plays Unity Ads videos at two placements, one at the end of a game and one to continue, and
 * reports the outcome to JuegoManager through VideoFinPartidaVisto or VideoContinuarVisto. Each
 * show attaches a result callback. The callback logs a "Publi" analytics event with whether the
 * video completed and an error text, and passes true only for a finished view. The end-of-game
 * path answers the game with false without showing anything when ads are off or none is ready. The
 * continue path just returns when no ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AdsUnityManager : MonoBehaviour {
	public JuegoManager juego;
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
	private string placementIdFinPartida = "videofinpartida";
	private string placementIdContinuar = "videocontinuar";

	/// <summary>
	/// Only MostrarVideoFinPartida checks this flag; MostrarVideoContinuar ignores it.
	/// </summary>
	public bool publiActiva = true;
	
	void Start () {
		// The second argument turns on Unity Ads test mode.
		Advertisement.Initialize(gameId, true);
	}

	void Update () {
	
	}

	public void MostrarVideoFinPartida() {
		if(!publiActiva) {
			juego.VideoFinPartidaVisto(false);
			return;
		}

		// If no ad is ready the game is told at once that the video was not seen.
		if (!Advertisement.IsReady()) {
			juego.VideoFinPartidaVisto(false);
			return;
		}

		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResultFinPartida;

		Advertisement.Show(placementIdFinPartida, options);
		
	}

	/// <summary>
	/// Every branch logs the same "Publi" event shape, so completed, skipped and failed views are
	/// told apart by the "completa" and "error" values; only Finished grants true.
	/// </summary>
	void HandleShowResultFinPartida(ShowResult result) {
		if(result == ShowResult.Finished) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",true);
			parametros.Add("error", string.Empty);
			Analytics.CustomEvent ("Publi", parametros);
			
			juego.VideoFinPartidaVisto(true);
		} else if(result == ShowResult.Skipped) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",false);
			parametros.Add("error", "cancelado");
			Analytics.CustomEvent ("Publi", parametros);
			juego.VideoFinPartidaVisto(false);
		} else if(result == ShowResult.Failed) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",false);
			parametros.Add("error", "fallo al reproducir");
			Analytics.CustomEvent ("Publi", parametros);
			juego.VideoFinPartidaVisto(false);
		}
	}

	public void MostrarVideoContinuar() {
		// Unlike the end-of-game path, no VideoContinuarVisto call is made here, so the game hears
		// nothing back when no ad is ready.
		if (!Advertisement.IsReady()) {
			return;
		}
		
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResultContinuar;
		
		Advertisement.Show(placementIdContinuar, options);	
	}
	
	
	/// <summary>
	/// Same result mapping as HandleShowResultFinPartida, reported through VideoContinuarVisto
	/// instead.
	/// </summary>
	void HandleShowResultContinuar(ShowResult result) {
		
		if(result == ShowResult.Finished) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",true);
			parametros.Add("error", string.Empty);
			Analytics.CustomEvent ("Publi", parametros);
			juego.VideoContinuarVisto(true);
		} else if(result == ShowResult.Skipped) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",false);
			parametros.Add("error", "cancelado");
			Analytics.CustomEvent ("Publi", parametros);
			juego.VideoContinuarVisto(false);
		} else if(result == ShowResult.Failed) {
			var parametros = new Dictionary<string, object>();
			parametros.Add("completa",false);
			parametros.Add("error", "fallo al reproducir");
			Analytics.CustomEvent ("Publi", parametros);			
			juego.VideoContinuarVisto(false);
		}
	}
}
