/*
 * Menu buttons share this script and branch on the object's name: hovering plays the "more"
 * animation, and a click opens an external page or loads the menu1 scene.
 */
using UnityEngine;

public class MoreGames4 : MonoBehaviour {
	public bool lockbotton;
	private Animator _animator;
	public GameObject musica;
	public GameObject social;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator>();
		_animator.Play(Animator.StringToHash("stop"));
		// Only PlayGame spawns musica and social, and only while no object tagged music exists.
		if(gameObject.name=="PlayGame" && !GameObject.FindWithTag("music"))
		{
			Instantiate(musica);
			Instantiate(social);
		}
	}
	
	void OnMouseOver () {
		_animator.Play(Animator.StringToHash("more"));
		if (Input.GetMouseButton(0) && lockbotton==false)
		{
			if(gameObject.name=="MoreGames")
			{
				Application.ExternalEval("window.open('http://moregames.example/igry-poni/','игры дружба это чудо мой маленький пони')");
			}
			if(gameObject.name=="PlayGame")
			{
				Application.LoadLevel("menu1");
			}
			// The lock makes a held press act once; releasing while hovering clears it.
			lockbotton=true;

		}
		if (!Input.GetMouseButton(0)) lockbotton=false;

	}
	void OnMouseExit () {
		_animator.Play(Animator.StringToHash("stop"));
	}

}
