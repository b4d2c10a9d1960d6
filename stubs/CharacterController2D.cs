// Stand-in for CharacterController2D, the open-source 2D character controller for Unity that no
// registry serves; written from its callers here, not from that package's source.
using UnityEngine;

public class CharacterController2D : MonoBehaviour {
	/// <summary>Set by the scene: the layers that a fall stops on.</summary>
	public LayerMask platformMask;
	public Vector3 velocity;
	public bool isGrounded;

	/// <summary>Moves the transform by deltaMovement; a fall stops on the top of a platform found
	/// below, which grounds it.</summary>
	public void move(Vector3 deltaMovement) {
		isGrounded = false;
		if (deltaMovement.y <= 0) {
			var box = GetComponent<Collider2D>();
			float half = box ? box.size.y / 2 : 0;
			RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(0, -1), half - deltaMovement.y, platformMask);
			if (hit) {
				deltaMovement.y = half - hit.distance;
				isGrounded = true;
			}
		}
		transform.position += deltaMovement;
		velocity = deltaMovement * (1 / Time.deltaTime);
	}
}
