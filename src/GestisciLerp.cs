using UnityEngine;

/// <summary>
/// Starts the LerpIniziale of every active object but those with evita set. Scripts call Awake
/// again after they activate objects: it picks up the new ones and leaves those already moving.
/// </summary>
public class GestisciLerp : MonoBehaviour {

	public void Awake () {
		foreach (LerpIniziale lerp in FindObjectsOfType<LerpIniziale>()) {
			if (!lerp.evita) {
				lerp.Parti();
			}
		}
	}
}
