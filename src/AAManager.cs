/*
 * Keeps one AAManager alive across scene loads and reachable through the static instance. It
 * starts Unity Ads with unityAdID, loads the LevelSelection scene, and shows an ad only when one
 * is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class AAManager : MonoBehaviour {

	public static AAManager instance;

	public AudioSource audioSource;
	public AudioClip sounds;

	private void Awake() {
		// Each Awake overwrites instance with the newest AAManager.
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		Advertisement.Initialize(unityAdID);
	}

	public void LevelSelection () {
		SceneManager.LoadScene("LevelSelection");
	}

	public string unityAdID = "YOUR_UNITY_GAME_ID";

	public void ShowAds() {
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
	}

}
