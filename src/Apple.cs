/*
 * Pickup: when an object tagged Player touches its trigger, it adds 100 score, spawns FX and
 * destroys itself.
 */
using UnityEngine;

public class Apple : MonoBehaviour
{
	private pony_move _controller;
	public GameObject FX;
	public AudioClip Sound;


	void OnTriggerEnter2D(Collider2D col)
	{
			if(col.gameObject.tag == "Player")
			{
				Global.num_score += 100;
				gameObject.transform.Translate(0f, 0f, -400f);
				Instantiate(FX, gameObject.transform.position, Quaternion.identity);
				Destroy(gameObject);
				// PlayClipAtPoint makes its own temporary audio source, so the sound still plays
				// after the apple is destroyed.
				AudioSource.PlayClipAtPoint(Sound, col.gameObject.transform.position);

			}
	}

}
