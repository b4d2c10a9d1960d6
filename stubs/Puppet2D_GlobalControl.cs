// Stand-in for the Puppet2D asset's rig control: only the flip of the rig is used.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour {
	public bool flip;
}
