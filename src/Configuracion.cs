/*
 * Settings object stored as JSON by ConfigManager; its property names are the saved keys.
 */
using System;

public class Configuracion {

	public Boolean Sonido { get; set; }
	public Boolean Musica { get; set; }
	public int Nivel { get; set; }
	public int NivelMax { get; set; }
	/// <summary>
	/// The ConfigManager defaults never set Tema, so a fresh config has 0.
	/// </summary>
	public int Tema { get; set; }
	public Boolean PubliActiva { get; set; }
	public int Idioma {get;set;}

	public Configuracion()
	{
	}

}
