/*
 * A pickup for the player. On contact it sets grib and grib_life = 1 on the player's pony_move,
 * spawns a two-second effect, plays a sound at the player, and then destroys itself.
 */
using UnityEngine;

public class Grib: MonoBehaviour {
	private pony_move _controller;
	private Vector3 deltaMovement;
	public GameObject FX;
	public AudioClip Sound;
	
	void OnTriggerEnter2D(Collider2D col) { 

		if (col.gameObject.tag == "Player") {
		 	
			_controller = col.gameObject.GetComponent<pony_move>();
			_controller.grib=true;
			_controller.grib_life=1.0f;

			gameObject.transform.Translate(0.0f,0.0f,-400.0f);

			GameObject effect = (GameObject) Instantiate (FX, gameObject.transform.position, Quaternion.identity);
		   	Destroy (effect, 2);
			AudioSource.PlayClipAtPoint(Sound, col.gameObject.transform.position);
			Destroy (gameObject);
		} 
	}
	void Start () {

	}
	void Update () {

	}
}
