/*
 * Checks the rules that need no scene: random level patterns, the saved settings and translated
 * texts. Each settings test points PlayerPrefs at a new temporary file, so it starts with nothing
 * saved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on that need no scene: patterns, settings and texts.</summary>
public class ReglasTests
{
	[Fact]
	public void UnPatronTieneNivelBarrerasQueCrecenSinTresSeguidasEnUnCarril()
	{
		// CrearPatron is random, so 200 patterns are drawn to make a rare breach likely to show
		// up.
		for (int n = 0; n < 200; n++)
		{
			Patron p = Patrones.CrearPatron(30);
			Assert.Equal(30, p.CantidadObjetos());
			// Both lanes are merged into one list ordered by time, each barrier tagged with its
			// lane (0 or 1). Strictly rising times then mean no two barriers share an instant,
			// even across lanes.
			var barreras = p.arrayCarril1.Select(t => (t, carril: 0)).Concat(p.arrayCarril2.Select(t => (t, carril: 1))).OrderBy(b => b.t).ToList();
			for (int i = 1; i < barreras.Count; i++)
			{
				Assert.True(barreras[i].t > barreras[i - 1].t);
				// Times t1, t2, t3 all in lane 0 would fail here. A lane may be used twice
				// running, but never three times.
				if (i > 1) Assert.False(barreras[i].carril == barreras[i - 1].carril && barreras[i].carril == barreras[i - 2].carril);
			}
		}
	}

	[Theory]
	[InlineData("es-ES", 0)]
	[InlineData("en-GB", 1)]
	public void LaPrimeraCargaGuardaLosValoresPorDefectoConElIdiomaDelSistema(string cultura, int idioma)
	{
		// The fresh file holds no Configuracion key, so CargarConfig builds the defaults and must
		// also write them back, as the last assert shows.
		PlayerPrefs.fichero = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		CultureInfo.CurrentUICulture = new CultureInfo(cultura);
		Configuracion config = ConfigManager.CargarConfig();
		Assert.Equal(idioma, config.Idioma);
		Assert.True(config.Sonido && config.Musica && config.PubliActiva);
		Assert.Equal(1, config.NivelMax);
		Assert.Contains("\"NivelMax\":1", PlayerPrefs.GetString("Configuracion", ""));
	}

	[Fact]
	public void UnaConfiguracionGuardadaSeLeeIgual()
	{
		PlayerPrefs.fichero = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		// Sonido and PubliActiva are left unset, so they are saved as false and must come back
		// false, not as the defaults.
		ConfigManager.GuardarConfig(new Configuracion { Nivel = 7, NivelMax = 12, Tema = 2, Idioma = 1, Musica = true });
		Configuracion leida = ConfigManager.CargarConfig();
		Assert.Equal((7, 12, 2, 1, false, true, false), (leida.Nivel, leida.NivelMax, leida.Tema, leida.Idioma, leida.Sonido, leida.Musica, leida.PubliActiva));
	}

	[Fact]
	public void LosTextosSalenEnCadaIdiomaYUnaClaveQueFaltaQuedaComoEs()
	{
		// Language 0 returns the Spanish key unchanged and language 1 translates it. A key missing
		// from the file comes back as given.
		LM.LoadLanguagesFile("Languages");
		LM.setIdioma(0);
		Assert.Equal("¿Ver un vídeo corto para\nuna segunda oportunidad?", LM.Text("¿Ver un vídeo corto para\nuna segunda oportunidad?"));
		LM.setIdioma(1);
		Assert.Equal("Watch a short video for\na second chance?", LM.Text("¿Ver un vídeo corto para\nuna segunda oportunidad?"));
		Assert.Equal("Sin traducir", LM.Text("Sin traducir"));
	}
}
