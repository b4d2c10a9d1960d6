// Stand-in for SmoothFollow, the camera follower of CharacterController2D's demo: only enabled is used.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
}
