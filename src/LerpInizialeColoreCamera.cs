using UnityEngine;

/// <summary>
/// Fades the camera background toward coloreFinale while t runs from 0 to 1 at velocitas per
/// second; setting t back to 0 starts a new fade from the present colour.
/// </summary>
public class LerpInizialeColoreCamera : MonoBehaviour {

	public Color coloreFinale;
	public float velocitas = 1;
	public float t;
	private Color partenza;

	// Update is called once per frame
	void Update () {
		if (t == 0) {
			partenza = GetComponent<Camera>().backgroundColor;
		}
		// Once the fade is over the background is left alone, so CambiaTema can switch it.
		if (t < 1) {
			t += Time.deltaTime * velocitas;
			GetComponent<Camera>().backgroundColor = Color.Lerp(partenza, coloreFinale, t);
		}
	}
}
