/*
 * Lets the player pick one of two modes by clicking the infinito or atempo object. The click plays
 * this object's AudioSource, stores the scene name in livello and calls Scambia on every
 * LerpIniziale in the snapshot Awake took. From then on, tempo counts down each frame, and once it
 * drops below zero the scene named by livello is loaded.
 */
using UnityEngine;

public class FaiPartitePartita : MonoBehaviour {
	public GameObject infinito;
	public GameObject atempo;
	public float tempo;
	/// <summary>
	/// Empty means no mode has been chosen; once it is set, clicks are ignored, so only the first
	/// choice counts.
	/// </summary>
	private string livello = string.Empty;
	private GameObject[] tutto;

	public void Awake(){
		// Only active objects are found, so this is a snapshot; FacebookLogIn calls Awake again
		// after switching its objects on or off.
		tutto = FindObjectsOfType<GameObject> ();
	}

	void Update(){
		if (Input.GetMouseButtonDown(0) && livello == string.Empty) {
			Ray raggio = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (raggio, out hit)) {
				if (hit.collider.gameObject == infinito) {
					GetComponent<AudioSource> ().Play ();
					livello = "Infinito";
					for (int i = 0; i < tutto.Length; i++) {
						if (tutto [i].GetComponent<LerpIniziale>() != null) {
							tutto [i].GetComponent<LerpIniziale> ().Scambia ();
						}
					}
				}

				if (hit.collider.gameObject == atempo) {
					GetComponent<AudioSource> ().Play ();
					livello = "A Tempo";
					for (int i = 0; i < tutto.Length; i++) {
						if (tutto [i].GetComponent<LerpIniziale>() != null) {
							tutto [i].GetComponent<LerpIniziale> ().Scambia ();
						}
					}
				}
			}
		}

		if (livello != string.Empty) {
			tempo -= Time.deltaTime;
			if (tempo < 0) {
				Application.LoadLevel (livello);
			}
		}
	}
}
