/*
 * Acts as a kill zone: when the player enters, it destroys the player, stops the camera from
 * following, and runs ReloadGame. If a VK id is set, ReloadGame first posts the score to the wall.
 * The object named next_livel then loads the "end" scene. Any other object waits one second,
 * zeroes the run counters and reloads the current level.
 */
using UnityEngine;
using System.Collections;

public class DeadPlayer : MonoBehaviour {

	SocialManager SM
	{
		get { return SocialManager.Instance; }
	}

	void PlayerDead() {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = false;
		// Started by its string name, so renaming ReloadGame breaks this call without a compile
		// error.
		StartCoroutine("ReloadGame");
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player"){
			Debug.Log ("DEAD");
			Destroy (col.gameObject);
			PlayerDead ();
		}
	}

	void Update() {
		// An enemy kill restarts the level, so the level exit leaves the flag to the other instances.
		if (Global.dead_player==true && gameObject.name!="next_livel") {
			Global.dead_player=false;
			PlayerDead();
		}
	}

	 IEnumerator ReloadGame() {

		//wall post
		if (System.String.IsNullOrEmpty(Global.vk_id) == false) 
		{
			Global.star_send=true;
			string output = string.Format(Global.str_send1, Global.num_score );
			SocialManager.PostToWall(output);
		}

		if (gameObject.name=="next_livel"){

			Application.LoadLevel("end");
			Global.star_send=true;

		} else {
			yield return new WaitForSeconds(1);
			Global.num_bunny=0;
			Global.num_monet=0;
			Global.num_score=0;
			Global.star_send=true;
		 	Application.LoadLevel(Application.loadedLevel);
		}
	 }
}
