/*
 * Makes this object a collectible: when the "Player"-tagged collider enters its trigger, it
 * updates Global counters, spawns a two-second effect, plays a sound, then destroys itself.
 */
using UnityEngine;

public class Bunny : MonoBehaviour {
	
	public GameObject FX;
	public AudioClip Sound;
	
	private pony_move _controller;
	
	void OnTriggerEnter2D(Collider2D col){		
		if(col.gameObject.tag == "Player"){			
			Global.star_send = true;
			Global.num_bunny++;
			
			
			gameObject.transform.Translate(0, 0, 400);
			
			GameObject effect = (GameObject)Instantiate(FX, gameObject.transform.position,Quaternion.identity);
			Destroy(effect,2);
			AudioSource.PlayClipAtPoint(Sound, col.gameObject.transform.position);
			
			Destroy(gameObject);
			 
		}
	}
	
	
	
	
}
