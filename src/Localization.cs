/*
 * Lets the player click objects named "ru", "en" or "de" to choose language 0, 1 or 2, saving the
 * choice under the PlayerPrefs key "Language" and retitling the select heading.
 */
using UnityEngine;

public class Localization : MonoBehaviour {

	public GameObject select;
	/// <summary>
	/// Indexed by language id, so entry order must match the ids used below.
	/// </summary>
	public static string[] str_language_selection = {"Выбор языка", "Language selection", "Die Wahl der Sprache" };

	void Start () {

		// With nothing saved, this falls back to id 0, the first entry.
		Global.Select_Language = PlayerPrefs.GetInt("Language", 0);
		select.GetComponent<CCText>().Text = str_language_selection[Global.Select_Language];
	}

	void set_language (int id, GameObject go) {
		Global.Select_Language = id;
		PlayerPrefs.SetInt("Language", id);
		PlayerPrefs.Save();	
		go.GetComponent<Animator>().Play(Animator.StringToHash("lagune"));
		select.GetComponent<CCText>().Text = str_language_selection[Global.Select_Language];
	}
	
	
	void Update () {

		if(Input.GetMouseButtonDown(0)) {

			// A zero direction hits only the collider under the cursor.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
	
			if(hit){
				if(hit.transform.gameObject.name == "ru") {
					set_language(0, hit.transform.gameObject);
				}
				if(hit.transform.gameObject.name == "en") {
					set_language(1, hit.transform.gameObject);
				}
				if(hit.transform.gameObject.name == "de") {
					set_language(2, hit.transform.gameObject);
				}
			}
			

		}
		
	}
}
