using UnityEngine;

/// <summary>
/// The pony's component. Grib sets grib and grib_life when the pony eats a mushroom.
/// </summary>
public class pony_move : MonoBehaviour {
	public bool grib;
	public float grib_life;
}
