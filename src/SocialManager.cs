using UnityEngine;

/// <summary>
/// Lives on the "social" object that MoreGames4 creates. Wall posts go to the page that hosts the
/// game, which posts them to the VK wall of the player signed in there (Global.vk_id).
/// </summary>
public class SocialManager : MonoBehaviour {
	public static SocialManager Instance;

	void Awake() {
		Instance = this;
	}

	public static void PostToWall(string message) {
		Application.ExternalCall("PostToWall", message);
	}
}
