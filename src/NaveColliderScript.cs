/*
 * Handles the ship hitting a barrier. It spawns ship and barrier explosion prefabs at their
 * positions, turns on the flash and asks JuegoManager to delay the game over. It then plays the
 * explosion sound and destroys both the barrier and the ship.
 */
using UnityEngine;

public class NaveColliderScript : MonoBehaviour {

	public GameObject flash;
	public JuegoManager juego;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D coll) {

		// Barriers are recognised only by a GameObject name starting with "Barrera".
		if (coll.gameObject.name.StartsWith("Barrera")) {

			GameObject explosion = Instantiate(Resources.Load("Prefabs/Explosion Nave") as GameObject);
			explosion.transform.position = transform.position;
			explosion.SetActive(true);

			GameObject explosion2 = Instantiate(Resources.Load("Prefabs/Explosion Barrera Nave") as GameObject);
			explosion2.transform.position = coll.gameObject.transform.position;
			explosion2.SetActive(true);


			flash.SetActive(true);

			// The manager is found by object name here, while the sound goes through the assigned
			// juego field.
			GameObject.Find("JuegoManagerScript").GetComponent<JuegoManager>().DelayGameOver();
			juego.audio.Play("explosion");

			Destroy(coll.gameObject);
			Destroy(gameObject);

		}
	}
}
