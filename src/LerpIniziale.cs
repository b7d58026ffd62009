using UnityEngine;

/// <summary>
/// Entry and exit animation. Once started (GestisciLerp), after attesa seconds the object moves
/// toward posFinale and its SpriteRenderer or TextMesh colour toward coloreFinale; Scambia turns it
/// round at once, back to posIniziale and to the colour it had when it started.
/// </summary>
public class LerpIniziale : MonoBehaviour {

	public Vector3 posIniziale;
	public Vector3 posFinale;
	public Color coloreFinale = Color.white;
	public float attesa;
	// false on a resumed board: the colour is left as it is
	public bool colore = true;
	// GestisciLerp leaves these out (the card templates)
	public bool evita;

	private float velocita = 5f;
	private bool partito;
	private bool scambiato;
	private Color colorePartenza;

	/// <summary>
	/// Starts the animation; a call on one already started changes nothing.
	/// </summary>
	public void Parti () {
		if (!partito) {
			partito = true;
			colorePartenza = LeggiColore();
		}
	}

	public void Scambia () {
		Parti();
		scambiato = true;
		attesa = 0;
	}

	// Update is called once per frame
	void Update () {
		if (!partito) {
			return;
		}
		if (attesa > 0) {
			attesa -= Time.deltaTime;
			return;
		}
		transform.position = Vector3.Lerp(transform.position, scambiato ? posIniziale : posFinale, Time.deltaTime * velocita);
		if (colore) {
			Color c = Color.Lerp(LeggiColore(), scambiato ? colorePartenza : coloreFinale, Time.deltaTime * velocita);
			if (GetComponent<SpriteRenderer>() != null)
				GetComponent<SpriteRenderer>().color = c;
			if (GetComponent<TextMesh>() != null)
				GetComponent<TextMesh>().color = c;
		}
	}

	Color LeggiColore () {
		if (GetComponent<SpriteRenderer>() != null)
			return GetComponent<SpriteRenderer>().color;
		if (GetComponent<TextMesh>() != null)
			return GetComponent<TextMesh>().color;
		return coloreFinale;
	}
}
