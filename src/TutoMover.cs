/*
 * Forwards a tutorial move to NaveControl.Mover, looking up the object named "Nave" on first use
 * when none is assigned.
 */
using UnityEngine;

public class TutoMover : MonoBehaviour {

	public GameObject nave;

	void Start () {
	
	}

	public void Mover() {
		if (nave == null) { 
			nave = GameObject.Find("Nave");
		}
		nave.GetComponent<NaveControl>().Mover();
	}
	
	void Update () {
	
	}
}
