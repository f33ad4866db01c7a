/*
 * Builds an obstacle pattern of nivel objects. Each object goes in lane 0 or 1 at a running
 * position that grows by 0.3 to 0.4 per object and is stored rounded to one decimal. Objects come
 * in random groups of 1 to 6, and each group is followed by an extra gap of 4. Lane choice favours
 * switching: a repeated lane is rerolled once, and a third consecutive object in the same lane is
 * forced to the other one.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Patrones {



	/// <summary>
	/// The same-lane and other-lane ranges are equal, so both branches below currently space
	/// objects alike.
	/// </summary>
	private static float MIN_SEPARACION_MISMO_CARRIL = 0.3f;
	private static float MAX_SEPARACION_MISMO_CARRIL = 0.4f;
	private static float MIN_SEPARACION_DISTINTO_CARRIL = 0.3f;
	private static float MAX_SEPARACION_DISTINTO_CARRIL = 0.4f;

	public static Patron CrearPatron(int nivel) {
		System.Random r = new System.Random();

		List<float> c1 = new List<float>();
		List<float> c2 = new List<float>();
		
		Patron p = new Patron();

		int randomHuecos = 0;
		int contadorHuecos = 0;
		int carril = -1;
		int carrilAnterior = -1;
		float random = 0;
		float sumaTotal = 0;

		int contMismo = 0;

		// Produces exactly nivel objects; nivel 0 or less gives two empty arrays.
		for (int i = 0; i < nivel; i++) {

			// A new group size from 1 to 6 is capped at the objects left, so the last group ends
			// on the last object; e.g. nivel 10, i 8 and a roll of 5 give 2.
			if (contadorHuecos == randomHuecos) {
				randomHuecos = r.Next(1, 7);
				if ( nivel-i < randomHuecos ){
					randomHuecos = nivel-i;
				}
				contadorHuecos = 0;
			}
			carril = r.Next (0, 2);
			if (carrilAnterior == carril) {
				carril = r.Next (0, 2);
			}
			// contMismo counts repeats: lanes 0, 0 give 1, and a third 0 reaches 2, is forced to
			// lane 1 and resets, so no lane gets more than two objects in a row.
			if (carrilAnterior == carril) {
				contMismo++;
				if(contMismo == 2) {
					if(carril == 0) {
						carril = 1;
					} else {
						carril = 0;
					}
					contMismo = 0;
				}
			} else {
				contMismo = 0;
			}
			if(carril == 0) {
				if(carrilAnterior == carril) {
					// Integer choices use System.Random and spacing uses UnityEngine.Random.
					// sumaTotal keeps the unrounded sum, e.g. 0.73 is stored as 0.7 but the next
					// step adds to 0.73.
					random = Random.Range(MIN_SEPARACION_MISMO_CARRIL,MAX_SEPARACION_MISMO_CARRIL);
					sumaTotal += random;
					c1.Add(float.Parse(sumaTotal.ToString("F1")));
				} else  {

					random = Random.Range(MIN_SEPARACION_DISTINTO_CARRIL,MAX_SEPARACION_DISTINTO_CARRIL);
					sumaTotal += random;
					c1.Add(float.Parse(sumaTotal.ToString("F1")));
				}
				carrilAnterior = carril;
			} else {
				
				if(carrilAnterior == carril) {
					random = Random.Range(MIN_SEPARACION_MISMO_CARRIL,MAX_SEPARACION_MISMO_CARRIL);
					sumaTotal = sumaTotal + random;
					c2.Add(float.Parse(sumaTotal.ToString("F1")));
				} else  {

					random = Random.Range(MIN_SEPARACION_DISTINTO_CARRIL,MAX_SEPARACION_DISTINTO_CARRIL);
					sumaTotal = sumaTotal + random;
					c2.Add(float.Parse(sumaTotal.ToString("F1")));
				}
				carrilAnterior = carril;
			}
			contadorHuecos++;

			// After a group closes, the next object starts about 4 further on; e.g. a group ending
			// at 0.7 is followed by an object near 5.0.
			if(contadorHuecos == randomHuecos) {
				sumaTotal += 4;
			}

		}

		p.arrayCarril1 = c1.ToArray();
		p.arrayCarril2 = c2.ToArray();
		return p;
	}

	public static void LogPatrones(Patron p) {
		string logC1 = string.Empty;
		foreach (float v in p.arrayCarril1) {
			logC1 = logC1 + "  " + v;
		}
		logC1 = string.Empty;
		foreach (float v in p.arrayCarril2) {
			logC1 = logC1 + "  " + v;
		}
	}

}
