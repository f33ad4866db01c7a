/*
 * Drives the game's screens: six canvases, each shown alone by one enableCamara method, plus
 * popups. A popup opens by filling localized LM.Text strings, springing its scale from zero and
 * refreshing its EasyFontTextMesh meshes. The game-over popup offers a second-chance video with a
 * five-second countdown while juego.revivir is below 2, and otherwise only slides in the replay
 * button. Themes unlock every ten levels of the saved NivelMax: SetSkin, SetSkinNivel and
 * OcultarCandados all go through ConfigManager, so the stored NivelMax and Tema decide which
 * themes can be picked and which locks show.
 */
using UnityEngine;


public class UIManager : MonoBehaviour {

	public JuegoManager juego;
	public Canvas canvasJuego;
	public Canvas canvasOpciones;
	public Canvas canvasGameOver;
	public Canvas canvasBotones;
	public Canvas canvasComplete;
	public Canvas canvasSkins;
	public Camera camaraJuego;

	public GameObject popupGameOver;
	public GameObject popupOpciones;
	public GameObject popupComplete;
	public GameObject gridBotones;
	public GameObject popupVideoVida;
	public GameObject popupSkins;
	public GameObject popupTutorial;

	public EasyFontTextMesh txtCompletado1;
	public EasyFontTextMesh txtCompletado2;

	public GameObject btnTapToPlay;
	
	public EasyFontTextMesh txtSelectNivel;
	public EasyFontTextMesh txtNivel;
	public EasyFontTextMesh txtTapToPlay;
	public EasyFontTextMesh txtTapToMove;
	public EasyFontTextMesh txtGameOver;
	public EasyFontTextMesh txtTitulo;
	public EasyFontTextMesh txtMensaje;
	public EasyFontTextMesh txtCountDown;

	public GameObject btnReiniciar;
	/// <summary>
	/// Resting local position of the replay button, taken in Start; each game-over restores it
	/// before the 2000-unit drop, so repeated openings do not drift downward.
	/// </summary>
	public Vector3 posBtnReiniciar;

	public int countdown;
	/// <summary>
	/// SegundoCountDown only counts down while this is true.
	/// </summary>
	public bool isCountdown;

	public SpriteRenderer icoSonido;

	/// <summary>
	/// One lock per theme in theme order; OcultarCandados indexes 0 to 8 directly, so nine entries
	/// are required.
	/// </summary>
	public GameObject[] candados = new GameObject[9];
	
	// Use this for initialization
	void Start () {
		// All canvases are made active once, because GameObject.Find in the popup methods only
		// finds active objects; after this, visibility is switched through Canvas.enabled.
		canvasJuego.gameObject.SetActive (true);
		canvasOpciones.gameObject.SetActive (true);
		canvasGameOver.gameObject.SetActive (true);
		canvasBotones.gameObject.SetActive (true);
		canvasComplete.gameObject.SetActive (true);
		canvasSkins.gameObject.SetActive (true);

		// Captured before any tween moves the button.
		posBtnReiniciar = btnReiniciar.transform.localPosition;


		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasJuego);
		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasOpciones);
		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasGameOver);
		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasBotones);
		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasComplete);
		UtilsGenerales.PrepararCanvasIphone10 (camaraJuego, canvasSkins);

		enableCamaraTapToPlay ();

		isCountdown = false;
		// Ticks once a second for the life of the object and does nothing until IniciarCountDown
		// sets isCountdown.
		InvokeRepeating ("SegundoCountDown", 0, 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void mostrarPopupComplete(int nivel) {
		popupComplete.SetActive (true);

		// The shown number is nivel minus one; e.g. nivel 5 displays "Nivel 4".
		txtCompletado1.Text = LM.Text ("Nivel") + " " + (nivel-1);
		txtCompletado2.Text = LM.Text ("Completado");
		
		// Scale x and y go to 0 with z kept, then a 0.4 s spring tween brings them back to 1;
		// every popup opens this way.
		popupComplete.transform.localScale = new Vector3 (0, 0, popupComplete.transform.localScale.z);
		iTween.ScaleTo (popupComplete, iTween.Hash ("scale", new Vector3 (1, 1, popupComplete.transform.localScale.z), "time", 0.4, "easeType", "spring"));
		RepintarTextos (popupComplete);
	}

	public void ocultarPopupComplete() {
		popupComplete.SetActive (false);
	}

	public void mostrarPopupGameOver() {
		popupGameOver.SetActive (true);

		txtGameOver.Text = LM.Text ("Has perdido");
		txtTitulo.Text = LM.Text ("¿CONTINUAR?");
		txtMensaje.Text = LM.Text ("¿Ver un vídeo corto para\nuna segunda oportunidad?");

		btnReiniciar.GetComponentInChildren<EasyFontTextMesh> ().Text = LM.Text ("JUGAR");
		
		btnReiniciar.transform.localPosition = posBtnReiniciar;

		// With revivir at 0 or 1 the video offer and countdown appear; from 2 on only the replay
		// button slides in and the offer is hidden.
		if (juego.revivir < 2) {
			popupVideoVida.SetActive (true);
			IniciarCountDown ();
		} else {

			// Drops the button 2000 units and springs it back over 0.6 s, so it slides up into its
			// resting place.
			btnReiniciar.transform.localPosition = new Vector3 (btnReiniciar.transform.localPosition.x, btnReiniciar.transform.localPosition.y - 2000, btnReiniciar.transform.localPosition.z);
			iTween.MoveTo (btnReiniciar, iTween.Hash ("position", new Vector3 (btnReiniciar.transform.localPosition.x, btnReiniciar.transform.localPosition.y + 2000, btnReiniciar.transform.localPosition.z), "islocal", true, "time", 0.6, "easeType", "spring"));
			popupVideoVida.SetActive (false);
		}

		popupGameOver.transform.localScale = new Vector3 (0, 0, popupGameOver.transform.localScale.z);
		iTween.ScaleTo (popupGameOver, iTween.Hash ("scale", new Vector3 (1, 1, popupGameOver.transform.localScale.z), "time", 0.4, "easeType", "spring"));
		RepintarTextos (popupGameOver);

	}

	public void ocultarPopupGameOver() {
		popupGameOver.SetActive (false);
	}

	public void IniciarCountDown() {
		// The text shows 5 and then 4, 3, 2, 1, 0 on the following ticks. The first tick can come
		// at any point in the next second, so the offer stays between four and five seconds.
		countdown = 5;
		btnReiniciar.transform.localPosition = new Vector3 (btnReiniciar.transform.localPosition.x, btnReiniciar.transform.localPosition.y - 2000, btnReiniciar.transform.localPosition.z);
		iTween.MoveTo (btnReiniciar, iTween.Hash ("position", new Vector3 (btnReiniciar.transform.localPosition.x, btnReiniciar.transform.localPosition.y + 2000, btnReiniciar.transform.localPosition.z), "islocal", true, "time", 0.6, "easeType", "spring"));
		txtCountDown.Text = "" + countdown;
		isCountdown = true;
	}

	public void SegundoCountDown() {
		if (isCountdown) {
			countdown--;
			txtCountDown.Text = "" + countdown;
			// At zero the video offer closes and ticking stops; the replay button stays visible.
			if (countdown == 0) {
				popupVideoVida.SetActive (false);
				isCountdown = false;
			}
		}
	}

	public void mostrarPopupOpciones() {
		popupOpciones.SetActive (true);
		
		GameObject.Find("txtOpciones").GetComponent<EasyFontTextMesh>().Text = LM.Text ("Ajustes");
		GameObject.Find("txtSonido").GetComponent<EasyFontTextMesh>().Text = LM.Text ("Sonido");
		// Spaces become line breaks so the button label wraps one word per line.
		GameObject.Find("txtBtnRestore").GetComponent<EasyFontTextMesh>().Text = LM.Text ("RESTAURAR COMPRA").Replace (" ", "\n");
		GameObject.Find("txtBtnCerrarOpciones").GetComponent<EasyFontTextMesh>().Text = LM.Text ("CERRAR");
		GameObject.Find("txtSelectNivel").GetComponent<EasyFontTextMesh>().Text = LM.Text ("Nivel");
		
		popupOpciones.transform.localScale = new Vector3 (0, 0, popupOpciones.transform.localScale.z);
		iTween.ScaleTo (popupOpciones, iTween.Hash ("scale", new Vector3 (1, 1, popupOpciones.transform.localScale.z), "time", 0.4, "easeType", "spring"));
		RepintarTextos (popupOpciones);
	}
	
	public void ocultarPopupOpciones() {
		popupOpciones.SetActive (false);
	}


	public void mostrarPopupSkins() {
		popupSkins.SetActive (true);
		
		GameObject.Find("txtTemas").GetComponent<EasyFontTextMesh>().Text = LM.Text ("Temas");
		GameObject.Find("txtBtnCerrarTemas").GetComponent<EasyFontTextMesh>().Text = LM.Text ("CERRAR");

		popupSkins.transform.localScale = new Vector3 (0, 0, popupSkins.transform.localScale.z);
		iTween.ScaleTo (popupSkins, iTween.Hash ("scale", new Vector3 (1, 1, popupSkins.transform.localScale.z), "time", 0.4, "easeType", "spring"));

		GameObject.Find("txt_desc_1").GetComponent<EasyFontTextMesh>().Text = LM.Text ("Nivel") + " 1";
		// Theme 1 is labelled level 1 and theme i from 2 to 9 is labelled (i-1)*10, e.g.
		// txt_desc_3 reads "Nivel 20", matching the unlock thresholds in SetSkin and
		// OcultarCandados.
		for (int i = 2; i < 10; i++) {
			GameObject.Find("txt_desc_" + i).GetComponent<EasyFontTextMesh>().Text = LM.Text ("Nivel") + " " + ((i-1) * 10);
		}
		RepintarTextos (popupSkins);
	}

	public void ocultarPopupSkins() {
		popupSkins.SetActive (false);
	}


	public void mostrarPopupTutorial() {
		popupTutorial.SetActive (true);
		// The tutorial hides the button grid and clears the tap-to-play text; ocultarPopupTutorial
		// restores the text but leaves the grid hidden.
		gridBotones.SetActive (false);
		
		txtTapToMove.Text = LM.Text ("Pulsa para mover");
		txtTapToPlay.Text = "";
		RepintarTextos (popupTutorial);
	}
	
	public void ocultarPopupTutorial() {



		txtTapToPlay.Text = LM.Text ("Pulsa para jugar");
		txtTapToMove.Text = "";
		popupTutorial.SetActive (false);
	}

	public void mostrarBotones() {
		btnTapToPlay.SetActive(true);
		txtTapToPlay.Text = LM.Text ("Pulsa para jugar");
		gridBotones.SetActive (true);
		RepintarTextos (gridBotones);
	}

	public void ocultarBotones() {
		btnTapToPlay.SetActive(false);
		gridBotones.SetActive (false);
	}

	/// <summary>
	/// Each enableCamara method enables exactly one of the six canvases and disables the other
	/// five.
	/// </summary>
	public void enableCamaraJuego() {
		canvasJuego.enabled = true;
		canvasBotones.enabled = false;
		canvasGameOver.enabled = false;
		canvasOpciones.enabled = false;
		canvasComplete.enabled = false;
		canvasSkins.enabled = false;
	}

	public void enableCamaraTapToPlay() {
		canvasJuego.enabled = false;
		canvasBotones.enabled = true;
		canvasGameOver.enabled = false;
		canvasOpciones.enabled = false;
		canvasComplete.enabled = false;
		canvasSkins.enabled = false;
	}

	public void enableCamaraGameOver() {
		canvasJuego.enabled = false;
		canvasBotones.enabled = false;
		canvasGameOver.enabled = true;
		canvasOpciones.enabled = false;
		canvasComplete.enabled = false;
		canvasSkins.enabled = false;
	}

	public void enableCamaraOpciones() {
		canvasJuego.enabled = false;
		canvasBotones.enabled = false;
		canvasGameOver.enabled = false;
		canvasOpciones.enabled = true;
		canvasComplete.enabled = false;
		canvasSkins.enabled = false;
	}

	public void enableCamaraComplete() {
		canvasJuego.enabled = false;
		canvasBotones.enabled = false;
		canvasGameOver.enabled = false;
		canvasOpciones.enabled = false;
		canvasComplete.enabled = true;
		canvasSkins.enabled = false;
	}

	public void enableCamaraSkins() {
		canvasJuego.enabled = false;
		canvasBotones.enabled = false;
		canvasGameOver.enabled = false;
		canvasOpciones.enabled = false;
		canvasComplete.enabled = false;
		canvasSkins.enabled = true;
	}




	/// <summary>
	/// Rebuilds the text mesh of every active EasyFontTextMesh under contenedor, so that text
	/// assigned just before is drawn.
	/// </summary>
	public void RepintarTextos(GameObject contenedor) {
		EasyFontTextMesh[] array = contenedor.GetComponentsInChildren<EasyFontTextMesh>();
		foreach (EasyFontTextMesh e in array) {
			e.RefreshMeshEditor();
		}
	}


	/// <summary>
	/// Parameterless wrappers that call SetSkin with themes 1 to 9.
	/// </summary>
	public void SetSkin1() {
		SetSkin(1);
	}
	public void SetSkin2() {
		SetSkin(2);
	}
	public void SetSkin3() {
		SetSkin(3);
	}
	public void SetSkin4() {
		SetSkin(4);
	}
	public void SetSkin5() {
		SetSkin(5);
	}
	public void SetSkin6() {
		SetSkin(6);
	}
	public void SetSkin7() {
		SetSkin(7);
	}
	public void SetSkin8() {
		SetSkin(8);
	}
	public void SetSkin9() {
		SetSkin(9);
	}

	public void SetSkin(int num) {
		Configuracion config = ConfigManager.CargarConfig();
		
		int nivelMax = config.NivelMax;
		// Integer division sets the unlock rule: theme num is allowed when NivelMax/10 is at least
		// num-1. E.g. NivelMax 25 gives 2, so themes 1 to 3 apply, and asking for 4 changes and
		// saves nothing.
		int temaNivel = nivelMax / 10;
		if (temaNivel >= num - 1) {
			juego.skinManager.SetSkin("Imagenes/" + num + "/");
			config.Tema = num;
			ConfigManager.GuardarConfig(config);
		}
	}
	
	//Si un nivel es múltiplo de 10 cambiamos el tema del juego
	public void SetSkinNivel(int nivel, Configuracion config) {



		// Levels divisible by ten set the theme to nivel/10 + 1, e.g. 20 gives theme 3 and 0 gives
		// theme 1. The caller's config is saved before OcultarCandados reloads it from
		// PlayerPrefs.
		if (nivel % 10 == 0) {
			config.Tema = (nivel / 10) + 1;
			juego.skinManager.SetSkin("Imagenes/" + config.Tema + "/");
			ConfigManager.GuardarConfig(config);
			OcultarCandados();
		}


	}


	public void OcultarCandados() {
			// Lock 0 hides once NivelMax reaches 1, and lock i from 1 to 8 hides at 10*i; e.g.
			// NivelMax 25 hides locks 0 to 2.
			Configuracion config = ConfigManager.CargarConfig();
		candados[0].SetActive(! (config.NivelMax >= 1));
		candados[1].SetActive(! (config.NivelMax >= 10));
		candados[2].SetActive(! (config.NivelMax >= 20));
		candados[3].SetActive(! (config.NivelMax >= 30));
		candados[4].SetActive(! (config.NivelMax >= 40));
		candados[5].SetActive(! (config.NivelMax >= 50));
		candados[6].SetActive(! (config.NivelMax >= 60));
		candados[7].SetActive(! (config.NivelMax >= 70));
		candados[8].SetActive(! (config.NivelMax >= 80));
	}
}
