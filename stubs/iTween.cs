// Stand-in for the iTween plug-in: MoveTo ("y" or "position", "islocal", "time") and ScaleTo ("scale",
// "time") get an object there over "time" seconds, linearly; a new tween of the same kind on an object
// replaces its running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool escala, local;
	Vector3 desde, hasta;
	float duracion, t;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject o, Hashtable h)
	{
		bool local = h["islocal"] is true;
		Vector3 desde = local ? o.transform.localPosition : o.transform.position;
		Vector3 hasta = h.ContainsKey("position") ? (Vector3)h["position"] : new Vector3(desde.x, Convert.ToSingle(h["y"]), desde.z);
		Iniciar(o, false, local, desde, hasta, h);
	}

	public static void ScaleTo(GameObject o, Hashtable h) => Iniciar(o, true, true, o.transform.localScale, (Vector3)h["scale"], h);

	static void Iniciar(GameObject o, bool escala, bool local, Vector3 desde, Vector3 hasta, Hashtable h)
	{
		iTween tw = o.componentes.OfType<iTween>().FirstOrDefault(x => x.escala == escala) ?? o.AddComponent<iTween>();
		tw.escala = escala;
		tw.local = local;
		tw.desde = desde;
		tw.hasta = hasta;
		tw.duracion = Convert.ToSingle(h["time"]);
		tw.t = 0;
		tw.enabled = true;
	}

	void Update()
	{
		if (!enabled) return;
		t += Time.deltaTime;
		float f = Mathf.Clamp01(t / duracion);
		Vector3 v = Vector3.Lerp(desde, hasta, f);
		if (escala) transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
		enabled = f < 1;
	}
}
