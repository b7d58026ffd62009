using UnityEngine;

/// <summary>
/// Writes the label's text in the language of "Lingua": 1 Italian, 2 English.
/// </summary>
public class Multilingua : MonoBehaviour {

	public string italiano;
	public string inglese;

	public void Start () {
		if (PlayerPrefs.GetInt("Lingua") == 1) {
			GetComponent<TextMesh>().text = italiano;
		}
		if (PlayerPrefs.GetInt("Lingua") == 2) {
			GetComponent<TextMesh>().text = inglese;
		}
	}
}
