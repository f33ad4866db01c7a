using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the Unity player's part for one command line: wait S, tap, key K, click Type.Method [arg], show.
/// </summary>
public static class Jugador
{
	public static void Ejecutar(string linea)
	{
		string[] p = linea.Trim().Split(' ', 2);
		switch (p[0])
		{
			case "wait":
				Motor.Esperar(float.Parse(p[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				Motor.Tocar();
				break;
			case "key":
				Motor.Pulsar(Enum.Parse<KeyCode>(p[1]));
				break;
			case "click":
				Pulsar(p[1]);
				break;
			case "show":
				Mostrar();
				break;
			case "":
				break;
			default:
				Console.WriteLine("? " + linea);
				break;
		}
	}

	// What a UI button's On Click does: the public method on the scene's component of that type.
	static void Pulsar(string orden)
	{
		string[] p = orden.Split(' ', 2);
		string[] tm = p[0].Split('.');
		Type tipo = typeof(JuegoManager).Assembly.GetType(tm[0]);
		Component c = tipo == null ? null : Motor.Activos().Select(o => o.GetComponent(tipo)).FirstOrDefault(x => x != null);
		MethodInfo m = c?.GetType().GetMethod(tm[1]);
		if (m == null || m.GetParameters().Length != p.Length - 1)
		{
			Console.WriteLine("? click " + orden);
			return;
		}
		object[] args = m.GetParameters().Select(a => Convert.ChangeType(p[1], a.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		m.Invoke(c, args);
	}

	// The enabled canvases with their active texts and sprites, then each active sprite outside them.
	static void Mostrar()
	{
		foreach (Canvas c in Motor.Activos().Select(o => o.GetComponent<Canvas>()).Where(c => c != null && c.enabled))
		{
			var lineas = c.gameObject.GetComponentsInChildren<EasyFontTextMesh>().Where(t => t.Text != "").Select(t => t.gameObject.name + ": " + t.Text.Replace("\n", " "))
				.Concat(c.gameObject.GetComponentsInChildren<SpriteRenderer>().Select(s => s.gameObject.name + ": " + s.sprite?.name)).ToList();
			if (lineas.Count > 0) Console.WriteLine("[" + c.gameObject.name + "]\n  " + string.Join("\n  ", lineas));
		}
		foreach (SpriteRenderer s in Motor.Activos().Select(o => o.GetComponent<SpriteRenderer>()).Where(s => s != null && !EnCanvas(s.transform)))
		{
			Console.WriteLine(s.gameObject.name + " " + s.transform.position + ": " + (s.sprite?.name ?? s.material?.name));
		}
	}

	static bool EnCanvas(Transform t) => t != null && (t.GetComponent<Canvas>() != null || EnCanvas(t.parent));
}
