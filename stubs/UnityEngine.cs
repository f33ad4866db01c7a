// Stand-in for the Unity engine (UnityEngine and its UnityEngine.UI, UnityEngine.SceneManagement): plain
// objects, components and a 2D transform (position plus a rotation about Z), with only the members that
// the game's scripts call. Motor runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destruido;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Vivo(a) ? ReferenceEquals(a, b) : !Vivo(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		static bool Vivo(Object o) => !(o is null) && !o.destruido;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) => Motor.Destruir((GameObject)o);
		public static GameObject Instantiate(GameObject original) => Motor.Clonar(original, original.name + "(Clone)");
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copiar() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool iniciado;
		public void Invoke(string metodo, float tiempo) => Motor.Programar(this, metodo, tiempo, -1);
		public void InvokeRepeating(string metodo, float tiempo, float cada) => Motor.Programar(this, metodo, tiempo, cada);
		public void StartCoroutine(IEnumerator rutina) => Motor.IniciarRutina(this, rutina);
	}

	public class GameObject : Object
	{
		internal List<Component> componentes = new List<Component>();
		internal bool activo = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Motor.raices.Add(transform);
		}

		public bool activeSelf => activo;
		public bool activeInHierarchy => activo && !destruido && (transform.padre == null || transform.padre.gameObject.activeInHierarchy);
		public void SetActive(bool valor) => activo = valor;

		public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type tipo) => componentes.FirstOrDefault(tipo.IsInstanceOfType);
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			Motor.Recorrer(new[] { transform }).Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Motor.Activos().FirstOrDefault(o => o.name == name);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1})", Math.Round(x, 2) + 0.0, Math.Round(y, 2) + 0.0);
	}

	public struct Quaternion
	{
		internal float z;
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal float angulo;
		internal Transform padre;
		internal List<Transform> hijos = new List<Transform>();

		public Transform parent => padre;
		internal float anguloMundo => angulo + (padre == null ? 0 : padre.anguloMundo);
		Vector3 escalaMundo => padre == null ? localScale : Escalar(padre.escalaMundo, localScale, false);

		static Vector3 Escalar(Vector3 a, Vector3 b, bool dividir) =>
			dividir ? new Vector3(a.x / b.x, a.y / b.y, a.z) : new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		static Vector3 Girar(Vector3 v, float grados)
		{
			double r = grados * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
		}

		public Vector3 position
		{
			get
			{
				if (padre == null) return localPosition;
				Vector3 v = Girar(Escalar(localPosition, padre.escalaMundo, false), padre.anguloMundo);
				Vector3 p = padre.position;
				return new Vector3(p.x + v.x, p.y + v.y, p.z + v.z);
			}
			set
			{
				if (padre == null) { localPosition = value; return; }
				Vector3 p = padre.position;
				Vector3 v = Girar(new Vector3(value.x - p.x, value.y - p.y, value.z - p.z), -padre.anguloMundo);
				localPosition = Escalar(v, padre.escalaMundo, true);
			}
		}

		public Quaternion rotation
		{
			get => new Quaternion { z = anguloMundo };
			set => angulo = value.z - (padre == null ? 0 : padre.anguloMundo);
		}

		public void Rotate(float x, float y, float z) => angulo += z;

		// Keeps the world position and rotation, as Unity's SetParent does.
		public void SetParent(Transform nuevo)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Colgar(nuevo);
			position = pos;
			rotation = rot;
		}

		internal void Colgar(Transform nuevo)
		{
			if (padre == null) Motor.raices.Remove(this); else padre.hijos.Remove(this);
			padre = nuevo;
			if (padre == null) Motor.raices.Add(this); else padre.hijos.Add(this);
		}

		public IEnumerator GetEnumerator() => hijos.ToList().GetEnumerator();
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class TextAsset : Object { public string text; }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Material material;
	}

	public class Canvas : Behaviour { }
	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log("AudioSource.Play: " + gameObject.name);
		public void Stop() => Debug.Log("AudioSource.Stop: " + gameObject.name);
	}

	public class CircleCollider2D : Component
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object mensaje) => Console.WriteLine(mensaje);
	}

	public static class Time
	{
		public static float deltaTime => Motor.PASO;
	}

	public static class Random
	{
		static readonly System.Random r = new System.Random();
		public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
		public static int Range(int min, int max) => r.Next(min, max);
	}

	public static class Mathf
	{
		public static float Clamp01(float v) => Math.Clamp(v, 0f, 1f);
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"es" => SystemLanguage.Spanish,
			"en" => SystemLanguage.English,
			_ => SystemLanguage.Unknown
		};

		public static void Quit() => Motor.Salir();
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public enum KeyCode { Space, Escape }
	public enum TouchPhase { Began }
	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		internal static KeyCode? tecla;
		internal static bool raton;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetKeyDown(KeyCode k) => tecla == k;
		public static bool GetMouseButtonDown(int boton) => boton == 0 && raton;
	}

	/// <summary>Kept in a JSON file; its path is a setting, the variable PLAYERPREFS or this field.</summary>
	public static class PlayerPrefs
	{
		public static string fichero = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";

		static Dictionary<string, string> Leer() =>
			File.Exists(fichero) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(fichero)) : new Dictionary<string, string>();

		public static string GetString(string clave, string defecto) => Leer().TryGetValue(clave, out string v) ? v : defecto;

		public static void SetString(string clave, string valor)
		{
			var datos = Leer();
			datos[clave] = valor;
			File.WriteAllText(fichero, JsonSerializer.Serialize(datos));
		}
	}

	/// <summary>Prefabs that the player registers, text files under Resources/ beside the program, and a
	/// blank placeholder for any sprite or material.</summary>
	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static void Registrar(string ruta, GameObject prefab)
		{
			Motor.raices.Remove(prefab.transform);
			prefabs[ruta] = prefab;
		}

		public static Object Load(string ruta)
		{
			if (prefabs.TryGetValue(ruta, out GameObject prefab)) return prefab;
			string carpeta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(ruta));
			string nombre = Path.GetFileName(ruta);
			string fichero = Directory.Exists(carpeta) ? Directory.GetFiles(carpeta, nombre + ".*").FirstOrDefault() : null;
			return fichero == null ? null : new TextAsset { name = nombre, text = File.ReadAllText(fichero) };
		}

		public static Object Load(string ruta, Type tipo)
		{
			if (tipo == typeof(Sprite)) return new Sprite { name = ruta };
			if (tipo == typeof(Material)) return new Material { name = ruta };
			return Load(ruta);
		}
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly double fin;
		public WaitForSecondsRealtime(float segundos) { fin = Motor.tiempo + segundos - Motor.PASO / 2; }
		public override bool keepWaiting => Motor.tiempo < fin;
	}

	public class AsyncOperation : CustomYieldInstruction
	{
		public float progress;
		public bool isDone;
		public override bool keepWaiting => !isDone;
	}

	/// <summary>file:// addresses read the file; http(s) ones go through HttpClient.</summary>
	public class WWW : CustomYieldInstruction
	{
		readonly Task<string> carga;

		public WWW(string url)
		{
			carga = url.StartsWith("file://") ? Leer(new Uri(url).LocalPath) : new HttpClient().GetStringAsync(url);
		}

		static Task<string> Leer(string fichero)
		{
			try
			{
				return Task.FromResult(File.ReadAllText(fichero));
			}
			catch (IOException e)
			{
				return Task.FromException<string>(e);
			}
		}

		public override bool keepWaiting => !carga.IsCompleted;
		public string error => carga.IsFaulted ? carga.Exception.InnerException.Message : null;
		public string text => carga.IsCompletedSuccessfully ? carga.Result : "";
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string escena) => Motor.CargarAsync(escena);
	}
}
