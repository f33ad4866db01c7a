using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;

// The engine's state is static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a PlayerPrefs file of the test's own, drives it with the
/// player's commands and reads what it prints.
/// </summary>
static class Partida
{
	public static StringWriter salida;

	public static void Iniciar(string config = null, string cultura = "en-US", float esperar = 1, bool infoFalla = false, string info = null)
	{
		Escenas.direccionInfo = infoFalla ? "file:///no-existe/info.json" : Escenas.INFO;
		if (info != null)
		{
			string fichero = Path.GetTempFileName();
			File.WriteAllText(fichero, info);
			Escenas.direccionInfo = "file://" + fichero;
		}
		PlayerPrefs.fichero = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		if (config != null) PlayerPrefs.SetString("Configuracion", config);
		CultureInfo.CurrentUICulture = new CultureInfo(cultura);
		UnityPurchasing.AprobarEnPruebas = false;
		// The interstitial's counters are static and outlive a scene, as in the game.
		typeof(JuegoManager).GetField("adsEach", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 9);
		typeof(JuegoManager).GetField("contAds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		salida = new StringWriter();
		Console.SetOut(salida);
		Motor.Reiniciar();
		Escenas.Registrar();
		Motor.CargarEscena("Splash");
		Ordenes("wait " + esperar.ToString(CultureInfo.InvariantCulture));
	}

	public static string Config(int nivel, int nivelMax, bool publi = true) =>
		"{\"Sonido\":true,\"Musica\":true,\"Nivel\":" + nivel + ",\"NivelMax\":" + nivelMax + ",\"Tema\":1,\"PubliActiva\":" + (publi ? "true" : "false") + ",\"Idioma\":1}";

	public static void Ordenes(params string[] lineas)
	{
		foreach (string l in lineas) Jugador.Ejecutar(l);
	}

	public static T Componente<T>(string nombre) => GameObject.Find(nombre).GetComponent<T>();

	public static JuegoManager Juego => Componente<JuegoManager>("JuegoManagerScript");

	public static UIManager UI => Componente<UIManager>("UIManager");

	public static string Texto(string nombre) => Componente<EasyFontTextMesh>(nombre).Text;

	public static string Sprite(string nombre) => Componente<SpriteRenderer>(nombre).sprite.name;

	public static bool Activo(string nombre) => GameObject.Find(nombre) != null;

	/// <summary>Starts the round and, once the first barrier is on the base, puts the ship in its lane
	/// or in the other one.</summary>
	public static void Jugar(bool chocar)
	{
		Ordenes("click JuegoManager.TapToPlay", "wait 0.7");
		Transform barrera = GameObject.Find("Base").transform.Cast<Transform>().First();
		Vector3 p = barrera.position;
		int carril = Math.Sqrt(p.x * p.x + p.y * p.y) < 3.5 ? 0 : 1;
		if ((Componente<NaveControl>("Nave").carril == carril) != chocar) Ordenes("tap");
	}

	/// <summary>Loses n rounds, each ended with JUGAR.</summary>
	public static void Perder(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Jugar(true);
			Ordenes("wait 2", "click JuegoManager.Inicializar");
		}
	}
}
