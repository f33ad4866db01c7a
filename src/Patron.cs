/*
 * Holds one generated obstacle pattern as position arrays for each of the two lanes.
 */
using UnityEngine;

public class Patron {
	public float[] arrayCarril1;
	public float[] arrayCarril2;

	public int CantidadObjetos() {
		return arrayCarril1.Length + arrayCarril2.Length; 
	}
}
