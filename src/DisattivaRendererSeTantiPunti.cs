using UnityEngine;

/// <summary>
/// Hides this renderer and its direct children once the grid's score passes the threshold.
/// </summary>
public class DisattivaRendererSeTantiPunti : MonoBehaviour {

    public GrigliaDiGioco griglia;
    public long punti=10000000000;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (griglia.punti>punti){
			GetComponent<Renderer>().enabled=false;
			foreach (Transform child in transform){
				// Every direct child must have a Renderer, or GetComponent returns null and this
				// throws.
				child.GetComponent<Renderer>().enabled=false;
			}
		}
	}
}
