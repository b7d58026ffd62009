using UnityEngine;

/// <summary>
/// The camera backgrounds of the light and the dark theme, which CambiaTema puts on the camera.
/// At the start of its scene the saved dark theme goes on the camera, and a fade ends on it.
/// </summary>
public class TemaScuro : MonoBehaviour {

	public Color coloreNormale;
	public Color coloreScuro;

	void Start () {
		if (PlayerPrefs.GetString("TemaAttivato") == "Scuro") {
			GetComponent<Camera>().backgroundColor = coloreScuro;
			if (GetComponent<LerpInizialeColoreCamera>() != null) {
				GetComponent<LerpInizialeColoreCamera>().coloreFinale = coloreScuro;
			}
		}
	}
}
