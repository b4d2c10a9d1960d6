/*
 * Removes the object it is attached to four seconds after it starts.
 */
using UnityEngine;

public class DeleteParticl : MonoBehaviour {

	void Start(){
		Destroy(gameObject, 4);
	}
}
