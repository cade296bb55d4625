/*
 * Holds the level's audio source and clips, and shows the level-complete panel on request.
 */
using UnityEngine;

public class CanvasScript : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip swing, fail;

	public GameObject levelCompleteGO;

	public void LevelCompletePanel () {
		levelCompleteGO.SetActive(true);
	}

}
