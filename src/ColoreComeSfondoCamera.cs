using UnityEngine;

/// <summary>
/// Keeps this sprite coloured like the camera background every frame.
/// </summary>
public class ColoreComeSfondoCamera : MonoBehaviour {

	public bool senzaAlpha;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With senzaAlpha set, only RGB follows the camera and the sprite keeps its own alpha.
		if (senzaAlpha){
			GetComponent<SpriteRenderer>().color=new Color(Camera.main.backgroundColor.r,Camera.main.backgroundColor.g,Camera.main.backgroundColor.b,GetComponent<SpriteRenderer>().color.a);
		}
		else
		GetComponent<SpriteRenderer>().color=Camera.main.backgroundColor;
	}
}
