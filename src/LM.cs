using UnityEngine;
using LitJson;

/// <summary>
/// The game's texts in each language: a text resource whose keys are the Spanish texts and whose values
/// list each text by Idioma (0 Spanish, 1 English).
/// </summary>
public static class LM {

	private static JsonData textos;
	private static int idioma = 0;

	public static void LoadLanguagesFile(string nombre) {
		TextAsset fichero = Resources.Load(nombre) as TextAsset;
		textos = JsonMapper.ToObject(fichero.text);
	}

	public static void setIdioma(int i) {
		idioma = i;
	}

	/// <summary>
	/// A key the file lacks comes back as it is.
	/// </summary>
	public static string Text(string clave) {
		if (textos == null || !textos.ContainsKey(clave)) {
			return clave;
		}
		return textos[clave][idioma].ToString();
	}
}
