using UnityEngine;

/// <summary>
/// The camera backgrounds of the light and the dark theme, which CambiaTema puts on the camera.
/// </summary>
public class TemaScuro : MonoBehaviour {

	public Color coloreNormale;
	public Color coloreScuro;
}
