// Stand-in for CCText, a text-box asset's component: only the text shown is used.
using UnityEngine;

public class CCText : MonoBehaviour {
	public string Text;
}
