/*
 * When a barrier reaches this collider, it reports the loss to JuegoManager through
 * BarreraDestruida, spawns a barrier explosion with the barrier's position and rotation, and
 * destroys the barrier.
 */
using UnityEngine;

public class TriggerDestruirScript : MonoBehaviour {


	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.name.StartsWith("Barrera")) {
			GameObject.Find("JuegoManagerScript").GetComponent<JuegoManager>().BarreraDestruida();



			GameObject explosion = Instantiate(Resources.Load("Prefabs/Explosion Barrera") as GameObject);
			explosion.transform.position = coll.gameObject.transform.position;
			explosion.transform.rotation = coll.gameObject.transform.rotation;
			explosion.SetActive(true);

			Destroy(coll.gameObject);
		}
	}

}
