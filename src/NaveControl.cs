/*
 * Moves the ship between two lanes. Each tap, click or Space press toggles carril between 0 and 1
 * and tweens the ship's local y to that lane's height. The heights come from the scene markers
 * PosNave1 and PosNave2 at Start, replacing the initial 360 and 480. Start also calls Mover once,
 * so from carril 0 the ship begins by moving to lane 1.
 */
using UnityEngine;

public class NaveControl : MonoBehaviour {

	public JuegoManager juego;
	/// <summary>
	/// Any value other than 0 counts as lane 1, so the next Mover goes to lane 0.
	/// </summary>
	public int carril;
	bool mover = false;
	public float velocidad = 0.5f;
	float[] posiciones = new float[]{360, 480};


	// Use this for initialization
	void Start () {
		posiciones[0]= GameObject.Find("PosNave1").transform.localPosition.y;
		posiciones[1]= GameObject.Find("PosNave2").transform.localPosition.y;
		Mover();
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.name.StartsWith("Barrera")) {
			Destroy(coll.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {

		// While any touch exists, only a Began phase on the first touch counts and Space or mouse
		// input is ignored that frame; no move happens while juego.pausa is set.
		if (Input.touches.Length > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				if (!juego.pausa) {
					Mover();
				}
			}
		} else {
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
				if (!juego.pausa) {
					Mover();
				}
			}
		}
	}

	void FixedUpdate() {
		if (mover) {
			mover = false;
			Mover();
		}
	}

	/// <summary>
	/// Both branches differ only in the target lane; the sound and the 0.5 s easeOutBack tween are
	/// the same.
	/// </summary>
	public void Mover() {
		if (carril == 0) {
			carril = 1;
			juego.audio.Play("movimiento");
			iTween.MoveTo (gameObject, iTween.Hash ("y", posiciones[carril], "islocal", true, "time", velocidad, 
				"looptype", "none", "easetype", "easeOutBack"));
		} else {
			carril = 0;
			juego.audio.Play("movimiento");
			iTween.MoveTo (gameObject, iTween.Hash ("y", posiciones[carril], "islocal", true, "time", velocidad, 
				"looptype", "none", "easetype", "easeOutBack"));
		}
	}

}
