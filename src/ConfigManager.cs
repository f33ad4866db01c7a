/*
 * Loads and saves the player's Configuracion as JSON in PlayerPrefs under the key "Configuracion".
 * When nothing is stored yet, it builds defaults and saves them at once, so later loads take the
 * JSON path. In the defaults, Idioma is 0 when the system language is Spanish and 1 otherwise.
 */
using UnityEngine;

public static class ConfigManager {

	public static Configuracion CargarConfig() {

		Configuracion config = null;
		
		string jsonConfig = PlayerPrefs.GetString("Configuracion", string.Empty);
		
		if(jsonConfig.Length == 0) {
			//CONFIGURACION POR DEFECTO
			config = new Configuracion();
			config.Sonido = true;
			config.Musica = true;
			config.Nivel = 1;
			config.NivelMax = 1;
			config.PubliActiva = true;
			
			if("Spanish".Equals( Application.systemLanguage.ToString())) {
				config.Idioma = 0;
			} else {
				config.Idioma = 1;
			}
			
			GuardarConfig(config);
		} else {
			config = LitJson.JsonMapper.ToObject<Configuracion>(jsonConfig);
		}
		return config;

	}

	public static void GuardarConfig(Configuracion config) {
		// The property names of Configuracion become the JSON keys that CargarConfig later maps
		// back.
		string jConfig = LitJson.JsonMapper.ToJson(config);
		PlayerPrefs.SetString("Configuracion", jConfig);
	}
}
