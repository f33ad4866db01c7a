// Stand-in for Unity Analytics: a custom event is printed with its parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string evento, IDictionary<string, object> parametros) =>
			Debug.Log("Analytics: " + evento + " " + string.Join(", ", parametros.Select(p => p.Key + "=" + p.Value)));
	}
}
