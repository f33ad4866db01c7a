/*
 * Plays each job of the game from the splash scene through Partida, which resets the engine,
 * settings and purchase approval on every Iniciar. Each test drives it with clicks, taps, keys and
 * waits, then checks scene objects, saved settings and the console lines the game and the stubs
 * print. Timings such as 0.7 s before reading the first barrier or 2.5 s for a level to finish are
 * waits the assertions depend on.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Partida;

/// <summary>Each job of the game, played through the scenes that the player builds, as the player drives them.</summary>
public class TrabajosTests
{
	[Fact]
	public void LaPresentacionCargaLaEscenaDelJuegoConSuProgreso()
	{
		// Waiting 0.54 s lands mid-load, with the slider between 0.1 and 0.9. A further 0.1 s
		// finds the game scene loaded and the splash object gone.
		Iniciar(esperar: 0.54f);
		Assert.True(Activo("loadingScreen"));
		Assert.InRange(Componente<Slider>("slider").value, 0.1f, 0.9f);
		Ordenes("wait 0.1");
		Assert.True(Activo("JuegoManagerScript"));
		Assert.False(Activo("SplashInit"));
	}

	[Fact]
	public void ElJuegoEmpiezaEnElIdiomaDelSistemaConElTema1YElTutorial()
	{
		// With no saved settings, es-ES picks language 0, and level 1 and theme 1 are shown. Only
		// the first padlock (theme 1) is open.
		Iniciar(cultura: "es-ES");
		Assert.Equal(0, ConfigManager.CargarConfig().Idioma);
		Assert.Equal("Nivel 1", Texto("txtNivel"));
		Assert.Equal("Pulsa para mover", Texto("txtTapToMove"));
		Assert.Equal("Imagenes/1/base", Sprite("Base"));
		Assert.Equal("Imagenes/1/GradientMat", Componente<SpriteRenderer>("Fondo").material.name);
		Assert.Equal("Imagenes/btn_sonido_on", UI.icoSonido.sprite.name);
		Assert.False(UI.candados[0].activeSelf);
		Assert.True(UI.candados[1].activeSelf);
		Assert.True(UI.canvasBotones.enabled);
	}

	[Fact]
	public void AlJugarGiraLaBaseYSalenBarrerasQueCuentaElContador()
	{
		Iniciar();
		// At level 1 the counter shows 1. The barrier rises more than 0.5 units in 0.2 s, which
		// shows the base turning.
		Ordenes("click JuegoManager.TapToPlay", "wait 0.7");
		Assert.True(UI.canvasJuego.enabled);
		Assert.Equal("1", Texto("Contador"));
		float y = GameObject.Find("Barrera(Clone)").transform.position.y;
		Ordenes("wait 0.2");
		Assert.True(GameObject.Find("Barrera(Clone)").transform.position.y > y + 0.5f);
	}

	[Fact]
	public void LaNaveCambiaDeCarrilConToqueEspacioYElBotonDelTutorial()
	{
		Iniciar();
		NaveControl nave = Componente<NaveControl>("Nave");
		// A tap before the round starts leaves the ship in lane 0. The tutorial button does move
		// it, to lane 1 at local y 4. In play a tap brings it back to lane 0 at y 3, and Space
		// switches lanes with no wait.
		Ordenes("tap", "wait 0.6");
		Assert.Equal(0, nave.carril);
		Ordenes("click TutoMover.Mover", "wait 0.6");
		Assert.Equal((1, 4f), (nave.carril, nave.transform.localPosition.y));
		Ordenes("click JuegoManager.TapToPlay", "wait 0.2", "tap", "wait 0.6");
		Assert.Equal((0, 3f), (nave.carril, nave.transform.localPosition.y));
		Ordenes("key Space");
		Assert.Equal(1, nave.carril);
		Assert.Contains("Sonido: Sonidos/movimiento.ogg", salida.ToString());
	}

	[Fact]
	public void LaUltimaBarreraQuePasaCompletaElNivelYPreparaElSiguiente()
	{
		Iniciar();
		// Dodging the only barrier of level 1 completes the level and saves level 2 as both
		// current and highest. After another 2.5 s, level 2 starts with a counter of 2.
		Jugar(chocar: false);
		Ordenes("wait 2.5");
		Assert.True(Activo("Explosion Barrera(Clone)"));
		Assert.Equal(("Level 1", "Completed"), (Texto("txtCompletado1"), Texto("txtCompletado2")));
		Configuracion config = ConfigManager.CargarConfig();
		Assert.Equal((2, 2), (config.Nivel, config.NivelMax));
		Ordenes("wait 2.5");
		Assert.Equal(("Level 2", "2"), (Texto("txtNivel"), Texto("Contador")));
	}

	[Fact]
	public void UnChoqueAcabaLaPartidaConUnaOfertaDeContinuarQueCaduca()
	{
		Iniciar();
		// 1.5 s after the crash the ship is gone and the explosions are shown. At 2 s the
		// game-over canvas and the continue offer appear, and 5 s later the offer has lapsed.
		// Inicializar then brings the ship and the menu back.
		Jugar(chocar: true);
		Ordenes("wait 1.5");
		Assert.False(Activo("Nave"));
		Assert.True(Activo("flash") && Activo("Explosion Nave(Clone)") && Activo("Explosion Barrera Nave(Clone)"));
		Assert.Contains("Sonido: Sonidos/explosion.ogg", salida.ToString());
		Ordenes("wait 0.5");
		Assert.True(UI.canvasGameOver.enabled);
		Assert.Equal(("You lost", "PLAY"), (Texto("txtGameOver"), Texto("txtBtnReiniciar")));
		Assert.True(Activo("popupVideoVida"));
		Ordenes("wait 5");
		Assert.False(Activo("popupVideoVida"));
		Ordenes("click JuegoManager.Inicializar");
		Assert.True(Activo("Nave") && UI.canvasBotones.enabled);
	}

	[Fact]
	public void TrasElVideoSeContinuaConLasBarrerasQueQuedan()
	{
		Iniciar();
		Jugar(chocar: true);
		// Watching the continue video puts the ship back on level 1 with the counter still at 1,
		// so the round goes on with the barriers that remain.
		Ordenes("wait 2", "click AdsUnityManager.MostrarVideoContinuar");
		Assert.Contains("Vídeo: videocontinuar", salida.ToString());
		Assert.Contains("Analytics: Publi completa=True", salida.ToString());
		Assert.True(Activo("Nave") && UI.canvasBotones.enabled);
		Assert.Equal("1", Texto("Contador"));
		Assert.Equal(2, Juego.revivir);
	}

	[Fact]
	public void LaRespuestaDelServidorMuestraElBannerYUnVideoTrasTresPartidasPerdidas()
	{
		Iniciar();
		// With the default server answer the banner shows at start. Two lost rounds bring no
		// end-of-round video, and the third does.
		Assert.Contains("Banner YOUR_ADMOB_ANDROID_AD_UNIT_ID mostrado", salida.ToString());
		Perder(2);
		Assert.DoesNotContain("Vídeo: videofinpartida", salida.ToString());
		Perder(1);
		Assert.Contains("Vídeo: videofinpartida", salida.ToString());
		Assert.Contains("Analytics: Publi completa=True", salida.ToString());
		Assert.True(Activo("Nave") && UI.canvasBotones.enabled);

		// With no ad ready, the round that is due one is reset without it.
		typeof(Advertisement).GetField("iniciado", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Perder(3);
		Assert.True(Activo("Nave") && UI.canvasBotones.enabled);
	}

	[Fact]
	public void ConLosAnunciosApagadosEnElServidorUnNivelSeCompletaSinVideo()
	{
		// The server sets AdsEach to 0 with ads off. Neither a loss nor a completed level prints
		// any video line.
		Iniciar(info: "{\"AdsEach\":0,\"Ads\":false}");
		Perder(1);
		Jugar(chocar: false);
		Ordenes("wait 2.5");
		Assert.Equal(("Level 1", "Completed"), (Texto("txtCompletado1"), Texto("txtCompletado2")));
		Ordenes("wait 2.5");
		Assert.Equal("Level 2", Texto("txtNivel"));
		Assert.DoesNotContain("Vídeo", salida.ToString());
	}

	[Fact]
	public void UnaDireccionQueFallaDejaLosAnunciosComoEstaban()
	{
		// The address cannot be read, so GetInfo logs its error and the counters Partida.Iniciar
		// set stay in force. No banner appears, and three losses bring no video.
		Iniciar(infoFalla: true);
		Perder(3);
		Assert.Contains("GetInfo: ", salida.ToString());
		Assert.DoesNotContain("Banner", salida.ToString());
		Assert.DoesNotContain("Vídeo: videofinpartida", salida.ToString());
	}

	[Fact]
	public void LasOpcionesCambianSonidoYNivelRestauranYSeCierran()
	{
		// Starts on level 2 with highest 3. SetSonido turns sound and music off together, and its
		// second click turns both back on. Two raises stop at 3, the highest level, and three
		// lowerings stop at 1. Restoring with purchases not approved leaves ads on.
		Iniciar(Config(2, 3));
		Ordenes("click JuegoManager.MostrarOpciones");
		Assert.True(UI.canvasOpciones.enabled);
		Assert.Equal(("Settings", "RESTORE\nPURCHASE", "Level", "2"), (Texto("txtOpciones"), Texto("txtBtnRestore"), Texto("txtSelectNivel"), Texto("txtNumNivel")));
		Ordenes("click JuegoManager.SetSonido");
		Configuracion config = ConfigManager.CargarConfig();
		Assert.Equal(("Imagenes/btn_sonido_off", false, false), (UI.icoSonido.sprite.name, config.Sonido, config.Musica));
		Assert.Contains("AudioSource.Stop", salida.ToString());
		Ordenes("click JuegoManager.SetSonido");
		config = ConfigManager.CargarConfig();
		Assert.Equal(("Imagenes/btn_sonido_on", true, true), (UI.icoSonido.sprite.name, config.Sonido, config.Musica));
		Assert.True(Componente<AudioManager>("AudioManager").musicaON);
		Ordenes("click JuegoManager.SubirNivel", "click JuegoManager.SubirNivel");
		Assert.Equal(("3", 3), (Texto("txtNumNivel"), ConfigManager.CargarConfig().Nivel));
		Ordenes("click JuegoManager.BajarNivel", "click JuegoManager.BajarNivel", "click JuegoManager.BajarNivel");
		Assert.Equal(("1", "Level 1"), (Texto("txtNumNivel"), Texto("txtNivel")));
		Ordenes("click JuegoManager.RestaurarCompras", "click JuegoManager.CerrarOpciones");
		Assert.True(ConfigManager.CargarConfig().PubliActiva);
		Assert.True(UI.canvasBotones.enabled);
	}

	[Fact]
	public void SoloSeEligeUnTemaDesbloqueadoYCadaDecimoNivelTraeElSiguiente()
	{
		// At level 19, theme 2 is open and theme 3 is locked, so choosing theme 3 changes nothing.
		// Setting the counter to 1 and destroying one barrier completes level 19. Reaching level
		// 20 unlocks theme 3 and switches to it.
		Iniciar(Config(19, 19));
		Ordenes("click JuegoManager.MostrarSkins");
		Assert.Equal(("Themes", "Level 20"), (Texto("txtTemas"), Texto("txt_desc_3")));
		Assert.Equal((false, true), (UI.candados[1].activeSelf, UI.candados[2].activeSelf));
		Ordenes("click UIManager.SetSkin3");
		Assert.Equal("Imagenes/1/base", Sprite("Base"));
		Ordenes("click UIManager.SetSkin2");
		Assert.Equal(("Imagenes/2/base", "Imagenes/2/nave", 2), (Sprite("Base"), Sprite("Nave"), ConfigManager.CargarConfig().Tema));
		Juego.contador = 1;
		Juego.BarreraDestruida();
		Assert.Equal(("Imagenes/3/base", 3), (Sprite("Base"), ConfigManager.CargarConfig().Tema));
		Assert.False(UI.candados[2].activeSelf);
	}

	[Fact]
	public void LosRecordsInicianSesionEnvianElNivelMaximoYMuestranLaClasificacion()
	{
		// The leaderboard receives the highest level (6), while the floating text shows level 4
		// and how many times a score was sent. The text is gone after 3.1 s, and a second visit
		// shows the count 2.
		Iniciar(Config(4, 6));
		Ordenes("click JuegoManager.GoToRecords");
		Assert.Contains("Logueando...", salida.ToString());
		Assert.Contains("Clasificación leaderboardHighestLevel: 6", salida.ToString());
		Assert.Equal("Record (4) enviado 1", Texto("txtMensajeFlotante"));
		Ordenes("wait 3.1");
		Assert.False(Activo("txtMensajeFlotante"));
		Ordenes("click JuegoManager.GoToRecords");
		Assert.Equal("Record (4) enviado 2", Texto("txtMensajeFlotante"));
	}

	[Fact]
	public void ValorarYLasRedesAbrenSusPaginas()
	{
		Iniciar();
		// Each of the four buttons prints one OpenURL line with its own page.
		Ordenes("click JuegoManager.GoToRate", "click JuegoManager.SocialFacebook", "click JuegoManager.SocialInstagram", "click JuegoManager.SocialTwitter");
		foreach (string pagina in new[] { "STORE", "FACEBOOK", "INSTAGRAM", "TWITTER" })
		{
			Assert.Contains("OpenURL: YOUR_" + pagina + "_PAGE_URL", salida.ToString());
		}
	}

	[Fact]
	public void SoloUnaCompraAprobadaQuitaLosAnunciosYUnaRestauracionLaRecupera()
	{
		Iniciar();
		// The first purchase is declined because Iniciar cleared approval. Once approved, buying
		// removes ads, drops the banner and stops the end-of-round video.
		Ordenes("click JuegoManager.GoToNoAds");
		Assert.Contains("Compra fallida", salida.ToString());
		Assert.True(ConfigManager.CargarConfig().PubliActiva);
		UnityPurchasing.AprobarEnPruebas = true;
		Ordenes("click JuegoManager.GoToNoAds");
		Assert.False(ConfigManager.CargarConfig().PubliActiva || Juego.adsmanager.publiActiva);
		Assert.Contains("Banner YOUR_ADMOB_ANDROID_AD_UNIT_ID quitado", salida.ToString());
		Perder(3);
		Assert.DoesNotContain("Vídeo: videofinpartida", salida.ToString());

		// The second Iniciar uses a new settings file with ads back on and clears approval again.
		// Restoring replays the purchases the purchasing stub keeps across calls in a static list,
		// which turns ads off.
		Iniciar();
		UnityPurchasing.AprobarEnPruebas = true;
		Ordenes("click JuegoManager.RestaurarCompras");
		Assert.False(ConfigManager.CargarConfig().PubliActiva);
	}

	[Fact]
	public void SuenaUnaMusicaAlEmpezar()
	{
		Iniciar();
		// The track is one of musica1 to musica3, so the test matches any of them.
		Assert.Matches("AudioSource.Play: musica[123]", salida.ToString());
	}

	[Fact]
	public void DosEscapeSeguidosSalenYLiberanLosSonidos()
	{
		Iniciar();
		// An Escape 2 s after the previous one does not stop the engine. One 0.5 s after the
		// previous one stops it and frees the sounds.
		Ordenes("key Escape", "wait 2", "key Escape");
		Assert.False(Motor.detenido);
		Ordenes("wait 0.5", "key Escape");
		Assert.True(Motor.detenido);
		Assert.Contains("Sonidos liberados", salida.ToString());
	}
}
