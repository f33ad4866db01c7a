/*
 * Runs the game loop for one scene. Start finds the scene objects, sets the language and
 * leaderboards, and calls Inicializar, which loads the saved level into a barrier pattern p and
 * sets contador to its barrier count. After a tap, two 0.1 s timers spawn barriers while pausa is
 * false, and BarreraDestruida counts contador down to the level-complete path. Death goes through
 * DelayGameOver and GameOver. Both endings feed contAds, and once it passes adsEach the reset is
 * deferred to the video callback VideoFinPartidaVisto.
 */
using UnityEngine;

public class JuegoManager : MonoBehaviour
{
    public UIManager uimanager;    
    public AudioManager audio;
    /// <summary>
    /// Static, so every JuegoManager shares one value; Inicializar replaces the 99 with the saved
    /// level before it is shown.
    /// </summary>
    public static int nivel = 99;
    /// <summary>
    /// Barriers still to destroy: set from p.CantidadObjetos(), decremented by BarreraDestruida,
    /// and the level is complete at 0.
    /// </summary>
    public int contador = 0;
    public SkinManager skinManager = new SkinManager();

    /// <summary>
    /// Gates both spawn loops and the rotation in BaseScript; only DelayTapToPlay sets it to false.
    /// </summary>
    public bool pausa = true;
    private Patron p = new Patron();
    /// <summary>
    /// Play time in 0.1 s steps, advanced only by tiempoLoopCarril2 and compared with the pattern's
    /// times.
    /// </summary>
    public float tiempo = 0;

    public GameObject flash;

    /// <summary>
    /// Starts true so the first Inicializar builds a ship; DelayGameOver sets it again after a
    /// death.
    /// </summary>
    private bool muerto = true;

    private GameObject objBase;

    private GameObject posBarrera1;
    private GameObject posBarrera2;

    private GameObject objFondo;
    public AdsUnityManager adsmanager;
    public AdmobManager admobmanager;
    public IAPManager iapmanager;

    private bool botonBack;
    /// <summary>
    /// contAds counts game overs and completed levels; with adsEach 9 the check contAds &gt;
    /// adsEach first holds on the 10th ending.
    /// </summary>
    private static int adsEach = 9;
    private static int contAds = 0;

    public bool ads = true;
    /// <summary>
    /// Kept at -1 by Start, level completion and the post-level video; VideoContinuarVisto sets it
    /// to 2, and GameOver rerolls any value above -1.
    /// </summary>
    public int revivir = -1;

    LeaderboardNames[] allLeaderboards;

    // Use this for initialization
    void Start()
    {

        // These Find calls need objects with exactly these names in the scene; later code uses the
        // results without null checks.
        objFondo = GameObject.Find("Fondo");

        objBase = GameObject.Find("Base");

        posBarrera1 = GameObject.Find("PosBarrera1");
        posBarrera2 = GameObject.Find("PosBarrera2");

        // Both loops tick every 0.1 s, but only tiempoLoopCarril2 advances tiempo, which lane 1
        // also reads.
        InvokeRepeating("tiempoLoopCarril1", 0.1f, 0.1f);
        InvokeRepeating("tiempoLoopCarril2", 0.1f, 0.1f);

        LM.LoadLanguagesFile("Languages");


        Configuracion config = ConfigManager.CargarConfig();
        // The system language overrides the saved Idioma on every start: Spanish gives 0, any
        // other language 1.
        if ("Spanish".Equals(Application.systemLanguage.ToString()))
        {
            config.Idioma = 0;
        }
        else
        {
            config.Idioma = 1;
        }
        ConfigManager.GuardarConfig(config);
        LM.setIdioma(config.Idioma);


        adsmanager.publiActiva = config.PubliActiva;




        
        // Builds the array by casting 0..count-1, so it holds each enum value only if the values
        // are consecutive from 0; index 0 is used for score submits.
        int count = System.Enum.GetValues(typeof(LeaderboardNames)).Length;
        allLeaderboards = new LeaderboardNames[count];
        for (int i = 0; i < count; i++)
        {
            allLeaderboards[i] = (LeaderboardNames)i;
        }

        // InitSkins needs objBase and objFondo found above, and Inicializar needs them too, so
        // this order matters.
        InitSkins();

        InitSonido();

        Inicializar();
        revivir = -1;
    }

    private void InitSkins()
    {
        skinManager.AddSkinObject(objBase, "base");
        skinManager.AddMaterialSkin(objFondo, "GradientMat");
        skinManager.SetSkin("Imagenes/1/");
        uimanager.OcultarCandados();
    }

    // Update is called once per frame
    void Update()
    {
        // A first Back press arms botonBack for 1.5 s, and a second press inside that window
        // quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (botonBack)
            {
                Application.Quit();
            }
            botonBack = true;
            Invoke("botonBackFalse", 1.5f);
        }
    }
    private void botonBackFalse()
    {
        botonBack = false;
    }


    public void TapToPlay()
    {
        Invoke("DelayTapToPlay", 0.1f);
    }

    /// <summary>
    /// Reached 0.1 s after the tap; unpausing here starts spawning, rotation and the clock.
    /// </summary>
    public void DelayTapToPlay()
    {
        uimanager.enableCamaraJuego();
        uimanager.ocultarBotones();
        if (nivel == 1)
        {
            uimanager.ocultarPopupTutorial();
        }
        pausa = false;
    }
    /// <summary>
    /// Resumes after a revive: the pattern is built from the remaining count contador instead of
    /// nivel, and contador is kept. The old barriers are cleared and the game waits paused for a
    /// tap.
    /// </summary>
    public void Continuar()
    {
        uimanager.isCountdown = false;
        audio.Play("game_start");
        pausa = true;
        tiempo = 0;
        p = Patrones.CrearPatron(contador);
        Patrones.LogPatrones(p);
        uimanager.enableCamaraTapToPlay();
        uimanager.ocultarPopupGameOver();
        uimanager.ocultarPopupSkins();
        uimanager.ocultarPopupOpciones();
        uimanager.ocultarPopupComplete();
        uimanager.mostrarBotones();
        uimanager.ocultarPopupTutorial();
        flash.SetActive(false);
        CrearNave();
        muerto = false;
        GameObject.Find("Contador").GetComponent<EasyFontTextMesh>().Text = "" + contador;
        foreach (Transform child in objBase.transform)
        {
            Destroy(child.gameObject);
        }

    }
    public void Inicializar()
    {
        uimanager.isCountdown = false;
        // When an ad is due and ads are on, none of the reset below runs here; VideoFinPartidaVisto
        // calls Inicializar again afterwards, when contAds is already 0.
        if (ads && contAds > adsEach)
        {
            contAds = 0;
            if (ads)
            {
                adsmanager.MostrarVideoFinPartida();
            }
        }
        else
        {

            pausa = true;
            tiempo = 0;
            nivel = ConfigManager.CargarConfig().Nivel;
            uimanager.enableCamaraTapToPlay();
            uimanager.ocultarPopupGameOver();
            uimanager.ocultarPopupSkins();
            uimanager.ocultarPopupOpciones();
            uimanager.ocultarPopupComplete();
            uimanager.mostrarBotones();
            flash.SetActive(false);


            // With no ship, a new one is built; otherwise the existing "Nave" gets Mover called
            // when its carril is 1.
            if (muerto)
            {
                CrearNave();
                muerto = false;
            }
            else if (GameObject.Find("Nave").GetComponent<NaveControl>().carril == 1)
            {
                GameObject.Find("Nave").GetComponent<NaveControl>().Mover();
            }

            llenarCarrilesDePatrones();

            Patrones.LogPatrones(p);

            contador = p.CantidadObjetos();

            GameObject.Find("Contador").GetComponent<EasyFontTextMesh>().Text = "" + contador;
            uimanager.txtNivel.Text = LM.Text("Nivel") + " " + nivel;
            uimanager.txtSelectNivel.Text = "" + nivel;


            // Removes every barrier spawned under objBase so the level starts empty; Destroy takes
            // effect at the end of the frame.
            foreach (Transform child in objBase.transform)
            {
                Destroy(child.gameObject);
            }

            if (nivel == 1)
            {
                uimanager.mostrarPopupTutorial();
            }
            else
            {
                uimanager.ocultarPopupTutorial();
            }
        }
    }


    public void DelayGameOver()
    {
        // Pausing at once stops spawns and rotation, and the popup follows 0.5 s later through
        // GameOver.
        pausa = true;
        muerto = true;
        contAds++;
        Invoke("GameOver", 0.5f);
    }
    public void GameOver()
    {
        if (revivir > -1)
        {
            System.Random random = new System.Random();
            // Next's upper bound is exclusive, so revivir becomes 0, 1, 2 or 3.
            revivir = random.Next(0, 4);
        }
        uimanager.enableCamaraGameOver();
        uimanager.mostrarPopupGameOver();
    }

    /// <summary>
    /// Ship is named "Nave" so Inicializar can Find it and is given this manager and flash. The
    /// scale is reset after SetParent, because SetParent keeps the world scale by default.
    /// </summary>
    public void CrearNave()
    {
        GameObject nave = Instantiate(Resources.Load("Prefabs/nave") as GameObject);
        nave.transform.position = GameObject.Find("PosNave1").transform.position;
        nave.name = "Nave";
        nave.GetComponent<NaveColliderScript>().flash = flash;
        nave.GetComponent<NaveColliderScript>().juego = this;
        nave.GetComponent<NaveControl>().juego = this;

        nave.transform.SetParent(GameObject.Find("Esfera").transform);
        nave.transform.localScale = new Vector3(1, 1, 1);
        nave.SetActive(true);

        skinManager.AddSkinObject(nave, "nave");
        skinManager.updateObjeto(nave);

    }


    private void llenarCarrilesDePatrones()
    {
        p = Patrones.CrearPatron(nivel);
    }

    /// <summary>
    /// Example: finishing level 5 with NivelMax 5 saves Nivel and NivelMax as 6 and calls
    /// SetSkinNivel. Replaying level 3 with NivelMax 7 saves only Nivel 4.
    /// </summary>
    public void BarreraDestruida()
    {
        contador--;
        GameObject.Find("Contador").GetComponent<EasyFontTextMesh>().Text = "" + contador;
        if (contador == 0)
        {
            nivel++;
            Configuracion config = ConfigManager.CargarConfig();
            if (config.NivelMax < nivel)
            {
                config.NivelMax = nivel;
                uimanager.SetSkinNivel(nivel, config);
                uimanager.OcultarCandados();
            }
            config.Nivel = nivel;
            ConfigManager.GuardarConfig(config);
            pausa = true;
            Invoke("MostrarCompleteDelay", 0.5f);
        }
    }

    /// <summary>
    /// Submits the saved NivelMax, while the message shows the current nivel.
    /// </summary>
    private void LoginComplete(bool success)
    {
        if (success)
        {
            GameServices.Instance.SubmitScore(ConfigManager.CargarConfig().NivelMax, allLeaderboards[0], SubmitComplete);
            GameServices.Instance.ShowSpecificLeaderboard(LeaderboardNames.leaderboardHighestLevel);
            GameObject.Find("MensajeFlotanteScript").GetComponent<MensajeFlotante>().Mostrar("Record (" + nivel + ") enviado 1", 3);
        }
        else
        {
            GameObject.Find("MensajeFlotanteScript").GetComponent<MensajeFlotante>().Mostrar("No Conectado", 3);
        }
    }

    private void SubmitComplete(bool success, string message)
    {
    }

    /// <summary>
    /// When logged in, it submits and shows all leaderboards; otherwise it logs in and
    /// LoginComplete does the submit.
    /// </summary>
    public void GoToRecords()
    {
        if (GameServices.Instance.IsLoggedIn())
        {
            GameServices.Instance.SubmitScore(ConfigManager.CargarConfig().NivelMax, allLeaderboards[0], SubmitComplete);
            GameServices.Instance.ShowLeaderboadsUI();
            GameObject.Find("MensajeFlotanteScript").GetComponent<MensajeFlotante>().Mostrar("Record (" + nivel + ") enviado 2", 3);
        }
        else
        {
            GameObject.Find("MensajeFlotanteScript").GetComponent<MensajeFlotante>().Mostrar("Logueando...", 3);
            GameServices.Instance.LogIn(LoginComplete);
        }
    }

    private void MostrarCompleteDelay()
    {
        // This uses the same ad rule as Inicializar; when an ad is due and ads are on, the
        // completion popup is skipped and the reset waits for the video callback.
        if (ads && contAds > adsEach)
        {
            contAds = 0;
            if (ads)
            {
                adsmanager.MostrarVideoFinPartida();
            }
        }
        else
        {
            // A completed level counts toward the ad threshold, and Inicializar runs 2.5 s later
            // with the level already saved as nivel.
            contAds++;
            revivir = -1;
            uimanager.enableCamaraComplete();
            uimanager.mostrarPopupComplete(nivel);
            Invoke("Inicializar", 2.5f);
        }
    }

    /// <summary>
    /// Assumes p.arrayCarril1 is in ascending order: the scan stops at the first time beyond
    /// tiempo. It also spawns at most one barrier per tick.
    /// </summary>
    private void tiempoLoopCarril1()
    {
        if (!pausa)
        {
            foreach (float t in p.arrayCarril1)
            {
                // Compares values rounded to one decimal, since summed 0.1f steps drift; 0.3000001
                // and 0.3 both give "0.3".
                if (tiempo.ToString("F1") == t.ToString("F1"))
                {
                    GameObject barrera = Instantiate(Resources.Load("Prefabs/Barrera") as GameObject);
                    barrera.transform.position = posBarrera1.transform.position;
                    barrera.transform.SetParent(objBase.transform);
                    barrera.transform.localScale = new Vector3(1, 1, 1);
                    barrera.SetActive(true);
                    break;
                }
                else if (t > tiempo)
                {
                    break;
                }

            }
        }
    }

    private void tiempoLoopCarril2()
    {
        if (!pausa)
        {
            // Only place tiempo advances, so play time stops while pausa is true.
            tiempo = tiempo + 0.1f;
            foreach (float t in p.arrayCarril2)
            {
                if (tiempo.ToString("F1") == t.ToString("F1"))
                {
                    GameObject barrera = Instantiate(Resources.Load("Prefabs/Barrera") as GameObject);
                    barrera.transform.position = posBarrera2.transform.position;
                    barrera.transform.SetParent(objBase.transform);
                    barrera.transform.localScale = new Vector3(1, 1, 1);
                    barrera.SetActive(true);
                    break;
                }
                else if (t > tiempo)
                {
                    break;
                }

            }
            
        }
    }

    public void MostrarOpciones()
    {
        uimanager.enableCamaraOpciones();
        uimanager.mostrarPopupOpciones();
        uimanager.ocultarBotones();
    }

    public void MostrarSkins()
    {
        uimanager.enableCamaraSkins();
        uimanager.mostrarPopupSkins();
        uimanager.ocultarBotones();
    }

    /// <summary>
    /// Closing either popup returns to the tap-to-play camera and buttons.
    /// </summary>
    public void CerrarOpciones()
    {
        uimanager.enableCamaraTapToPlay();
        uimanager.ocultarPopupOpciones();
        uimanager.mostrarBotones();
    }
    public void CerrarSkins()
    {
        uimanager.enableCamaraTapToPlay();
        uimanager.ocultarPopupSkins();
        uimanager.mostrarBotones();
    }

    /// <summary>
    /// The visto flag is ignored; both branches pause and reset, and the non-death branch, reached
    /// after a completed level, also clears revivir.
    /// </summary>
    public void VideoFinPartidaVisto(bool visto)
    {
        if (muerto)
        {
            pausa = true;
            Inicializar();
            Debug.Log("VideoFinPartidaVisto 1");
        }
        else
        {
            revivir = -1;
            pausa = true;
            Inicializar();
            Debug.Log("VideoFinPartidaVisto 2");
        }
    }

    /// <summary>
    /// Hides the video popup and resumes through Continuar with revivir 2, so the next GameOver
    /// rerolls it.
    /// </summary>
    public void VideoContinuarVisto(bool visto)
    {
        revivir = 2;
        uimanager.popupVideoVida.SetActive(false);
        Continuar();
    }

    public void GoToRate()
    {
        UtilsGenerales.GoToRate();
    }

    /// <summary>
    /// Capped at the saved NivelMax. At nivel 3 with NivelMax 3 nothing changes; otherwise the new
    /// level is saved and its pattern and counter are rebuilt.
    /// </summary>
    public void SubirNivel()
    {

        Configuracion config = ConfigManager.CargarConfig();


        if (nivel < config.NivelMax)
        {
            nivel++;
            config.Nivel = nivel;
            ConfigManager.GuardarConfig(config);

            llenarCarrilesDePatrones();

            contador = p.CantidadObjetos();

            GameObject.Find("Contador").GetComponent<EasyFontTextMesh>().Text = "" + contador;
            uimanager.txtNivel.Text = LM.Text("Nivel") + " " + nivel;
            uimanager.txtSelectNivel.Text = "" + nivel;
        }
    }

    /// <summary>
    /// Floor of 1; the new level is saved and its pattern and counter are rebuilt as in SubirNivel.
    /// </summary>
    public void BajarNivel()
    {
        Configuracion config = ConfigManager.CargarConfig();

        if (nivel > 1)
        {
            nivel--;
            config.Nivel = nivel;
            ConfigManager.GuardarConfig(config);

            llenarCarrilesDePatrones();

            contador = p.CantidadObjetos();

            GameObject.Find("Contador").GetComponent<EasyFontTextMesh>().Text = "" + contador;
            uimanager.txtNivel.Text = LM.Text("Nivel") + " " + nivel;
            uimanager.txtSelectNivel.Text = "" + nivel;
        }
    }

    /// <summary>
    /// Sound and music are toggled together, driven by the saved Sonido flag, and the new state is
    /// applied and saved.
    /// </summary>
    public void SetSonido()
    {

        Configuracion config = ConfigManager.CargarConfig();
        if (config.Sonido)
        {
            config.Sonido = false;
            config.Musica = false;
            uimanager.icoSonido.sprite = Resources.Load("Imagenes/btn_sonido_off", typeof(Sprite)) as Sprite;
        }
        else
        {
            config.Sonido = true;
            config.Musica = true;
            uimanager.icoSonido.sprite = Resources.Load("Imagenes/btn_sonido_on", typeof(Sprite)) as Sprite;
        }
        audio.sonidoON = config.Sonido;
        audio.setMusica(config.Musica);
        ConfigManager.GuardarConfig(config);
    }
    /// <summary>
    /// Only sets the icon from the saved flag.
    /// </summary>
    public void InitSonido()
    {
        Configuracion config = ConfigManager.CargarConfig();
        if (config.Sonido)
        {
            uimanager.icoSonido.sprite = Resources.Load("Imagenes/btn_sonido_on", typeof(Sprite)) as Sprite;
        }
        else
        {
            uimanager.icoSonido.sprite = Resources.Load("Imagenes/btn_sonido_off", typeof(Sprite)) as Sprite;
        }
    }

    public void SocialFacebook()
    {

        UtilsGenerales.GoToFacebook();

    }
    public void SocialInstagram()
    {
        UtilsGenerales.GoToInstagram();
    }
    public void SocialTwitter()
    {
        UtilsGenerales.GoToTwitter();
    }

    /// <summary>
    /// Any completed purchase turns ads off, saves that and removes the banner.
    /// </summary>
    public void CompraIAPRealizada(string producto, string transactionID)
    {
        Configuracion config = ConfigManager.CargarConfig();
        config.PubliActiva = false;
        ConfigManager.GuardarConfig(config);
        adsmanager.publiActiva = false;
        admobmanager.QuitarBanner();
    }

    public void GoToNoAds()
    {
        iapmanager.BuyNoAds();
    }

    public void RestaurarCompras()
    {
        iapmanager.RestorePurchases();
    }

    /// <summary>
    /// A null reply keeps the current settings; adsEach is static, so a new threshold applies to
    /// every instance.
    /// </summary>
    public void RespuestaGetInfo(InfoInicial info)
    {
        if (info != null)
        {
            adsEach = info.AdsEach;
            ads = info.Ads;
            adsmanager.publiActiva = info.Ads;
            admobmanager.MostrarAdmob(info.Ads);
        }
    }
}
