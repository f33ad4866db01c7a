using UnityEngine;

/// <summary>
/// Removes barriers that reach it, counts each one for the game and leaves an explosion in its
/// place.
/// </summary>
public class TriggerDestruirScript : MonoBehaviour {


	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.name.StartsWith("Barrera")) {
			// Counted before the barrier is destroyed.
			GameObject.Find("JuegoManagerScript").GetComponent<JuegoManager>().BarreraDestruida();



			GameObject explosion2 = Instantiate(Resources.Load("Prefabs/Explosion Barrera") as GameObject);
			explosion2.transform.position = coll.gameObject.transform.position;
			explosion2.transform.rotation = coll.gameObject.transform.rotation;
			explosion2.SetActive(true);

			Destroy(coll.gameObject);
		}
	}

}
