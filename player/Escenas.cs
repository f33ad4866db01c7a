using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes Splash and EscenaJuego as their scene files hold them: the objects, components and
/// inspector values that the scripts find or get through a field, the prefabs that Resources.Load finds,
/// and what must be seen.
/// </summary>
public static class Escenas
{
	// The ship's lanes (PosNave1, PosNave2) are circles of these radii about the Base.
	const float CARRIL1 = 3, CARRIL2 = 4;

	// The game's server is not rebuilt: its stand-in is the reply in stubs/info.json, copied beside the program.
	public static readonly string INFO = "file://" + Path.Combine(AppContext.BaseDirectory, "info.json");
	public static string direccionInfo = INFO;

	public static void Registrar()
	{
		Motor.RegistrarEscena("Splash", Splash);
		Motor.RegistrarEscena("EscenaJuego", Juego);
	}

	static GameObject Objeto(string nombre, GameObject padre = null, float x = 0, float y = 0)
	{
		GameObject o = new GameObject(nombre);
		if (padre != null) o.transform.SetParent(padre.transform);
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static EasyFontTextMesh Texto(string nombre, GameObject padre)
	{
		return Objeto(nombre, padre).AddComponent<EasyFontTextMesh>();
	}

	static SpriteRenderer Imagen(string nombre, GameObject padre, string sprite)
	{
		SpriteRenderer r = Objeto(nombre, padre).AddComponent<SpriteRenderer>();
		r.sprite = Resources.Load(sprite, typeof(Sprite)) as Sprite;
		return r;
	}

	static GameObject Inactivo(GameObject o)
	{
		o.SetActive(false);
		return o;
	}

	static void Prefab(string nombre, string sprite, float radio)
	{
		GameObject o = Imagen(nombre, null, sprite).gameObject;
		if (radio > 0) o.AddComponent<CircleCollider2D>().radius = radio;
		Resources.Registrar("Prefabs/" + nombre, o);
	}

	static void Splash()
	{
		Objeto("SplashInit").AddComponent<SplashInit>();
		GameObject canvas = Objeto("canvasSplash");
		canvas.AddComponent<Canvas>();
		CargarEscena carga = Objeto("CargarEscena").AddComponent<CargarEscena>();
		carga.loadingScreen = Inactivo(Objeto("loadingScreen", canvas));
		carga.slider = Objeto("slider", carga.loadingScreen).AddComponent<Slider>();
	}

	static void Juego()
	{
		Prefab("nave", "nave", 0.3f);
		Prefab("Barrera", "barrera", 0.3f);
		Prefab("Explosion Nave", "explosion", 0);
		Prefab("Explosion Barrera Nave", "explosion", 0);
		Prefab("Explosion Barrera", "explosion", 0);
		GameObject nave = (GameObject)Resources.Load("Prefabs/nave");
		nave.AddComponent<NaveControl>().carril = 1;
		nave.AddComponent<NaveColliderScript>();

		JuegoManager juego = Objeto("JuegoManagerScript").AddComponent<JuegoManager>();
		UIManager ui = Objeto("UIManager").AddComponent<UIManager>();
		juego.uimanager = ui;
		ui.juego = juego;

		AudioManager audio = Objeto("AudioManager").AddComponent<AudioManager>();
		audio.soundFiles = new[] { "Sonidos/boton.ogg", "Sonidos/cerrar_popup.ogg", "Sonidos/movimiento.ogg", "Sonidos/explosion.ogg", "Sonidos/game_start.ogg" };
		audio.musicas = new[] { "musica1", "musica2", "musica3" }.Select(m => Objeto(m, audio.gameObject).AddComponent<AudioSource>()).ToArray();
		juego.audio = audio;

		juego.adsmanager = Objeto("AdsUnityManager").AddComponent<AdsUnityManager>();
		juego.adsmanager.juego = juego;
		juego.admobmanager = Objeto("AdmobManager").AddComponent<AdmobManager>();
		juego.iapmanager = Objeto("IAPManager").AddComponent<IAPManager>();
		juego.iapmanager.juego = juego;
		InfoManager info = Objeto("InfoManager").AddComponent<InfoManager>();
		info.juego = juego;
		info.url = direccionInfo;

		ui.camaraJuego = Objeto("Main Camera").AddComponent<Camera>();
		Imagen("Fondo", null, null);
		Imagen("Base", null, null).gameObject.AddComponent<BaseScript>().juego = juego;
		GameObject esfera = Imagen("Esfera", null, "esfera").gameObject;
		Objeto("PosNave1", esfera, 0, CARRIL1);
		Objeto("PosNave2", esfera, 0, CARRIL2);
		// A quarter turn before the ship; the trigger a quarter turn after it, across both lanes.
		Objeto("PosBarrera1", null, CARRIL1, 0);
		Objeto("PosBarrera2", null, CARRIL2, 0);
		GameObject trigger = Objeto("TriggerDestruir", null, -(CARRIL1 + CARRIL2) / 2, 0);
		trigger.AddComponent<TriggerDestruirScript>();
		trigger.AddComponent<CircleCollider2D>().radius = (CARRIL2 - CARRIL1) / 2;
		juego.flash = Inactivo(Imagen("flash", null, "flash").gameObject);

		GameObject mensajes = Objeto("canvasMensajes");
		mensajes.AddComponent<Canvas>();
		MensajeFlotante mensaje = Objeto("MensajeFlotanteScript").AddComponent<MensajeFlotante>();
		mensaje.text = Texto("txtMensajeFlotante", mensajes);
		Inactivo(mensaje.text.gameObject);

		Canvas Lienzo(string nombre) => Objeto(nombre).AddComponent<Canvas>();
		ui.canvasJuego = Lienzo("canvasJuego");
		ui.canvasOpciones = Lienzo("canvasOpciones");
		ui.canvasGameOver = Lienzo("canvasGameOver");
		ui.canvasBotones = Lienzo("canvasBotones");
		ui.canvasComplete = Lienzo("canvasComplete");
		ui.canvasSkins = Lienzo("canvasSkins");
		Texto("Contador", ui.canvasJuego.gameObject);

		GameObject botones = ui.canvasBotones.gameObject;
		ui.txtNivel = Texto("txtNivel", botones);
		ui.btnTapToPlay = Objeto("btnTapToPlay", botones);
		ui.txtTapToPlay = Texto("txtTapToPlay", ui.btnTapToPlay);
		ui.gridBotones = Objeto("gridBotones", botones);
		ui.popupTutorial = Objeto("popupTutorial", botones);
		ui.txtTapToMove = Texto("txtTapToMove", ui.popupTutorial);
		Objeto("btnTutoMover", ui.popupTutorial).AddComponent<TutoMover>();

		ui.popupGameOver = Objeto("popupGameOver", ui.canvasGameOver.gameObject);
		ui.txtGameOver = Texto("txtGameOver", ui.popupGameOver);
		ui.popupVideoVida = Objeto("popupVideoVida", ui.popupGameOver);
		ui.txtTitulo = Texto("txtTitulo", ui.popupVideoVida);
		ui.txtMensaje = Texto("txtMensaje", ui.popupVideoVida);
		ui.txtCountDown = Texto("txtCountDown", ui.popupVideoVida);
		ui.btnReiniciar = Objeto("btnReiniciar", ui.popupGameOver, 0, -300);
		Texto("txtBtnReiniciar", ui.btnReiniciar);

		ui.popupOpciones = Objeto("popupOpciones", ui.canvasOpciones.gameObject);
		foreach (string t in new[] { "txtOpciones", "txtSonido", "txtBtnRestore", "txtBtnCerrarOpciones", "txtSelectNivel" })
		{
			Texto(t, ui.popupOpciones);
		}
		ui.txtSelectNivel = Texto("txtNumNivel", ui.popupOpciones);
		ui.icoSonido = Imagen("icoSonido", ui.popupOpciones, null);

		ui.popupComplete = Objeto("popupComplete", ui.canvasComplete.gameObject);
		ui.txtCompletado1 = Texto("txtCompletado1", ui.popupComplete);
		ui.txtCompletado2 = Texto("txtCompletado2", ui.popupComplete);

		ui.popupSkins = Objeto("popupSkins", ui.canvasSkins.gameObject);
		Texto("txtTemas", ui.popupSkins);
		Texto("txtBtnCerrarTemas", ui.popupSkins);
		for (int i = 1; i <= 9; i++)
		{
			Texto("txt_desc_" + i, ui.popupSkins);
			ui.candados[i - 1] = Imagen("candado" + i, ui.popupSkins, "candado").gameObject;
		}
	}
}
