using UnityEngine;

/// <summary>
/// Hides this border and its children when either of the first two background keys is set to 2;
/// otherwise it makes the border end on white.
/// </summary>
public class AbilitaBordo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		if (PlayerPrefs.GetInt ("Sfondo0") == 2 || PlayerPrefs.GetInt ("Sfondo1") == 2) {

			GetComponent<AbilitaBordo>().enabled = false;
			foreach (Transform child in transform) {
				child.gameObject.SetActive(false);
			}

		} else {
				
		GetComponent<LerpIniziale>().coloreFinale = Color.white;	//bordo diventa bianco
		
		}
	}
	
	// Update is called once per frame
	void Update () {


	
	}
}
