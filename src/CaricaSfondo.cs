using UnityEngine;

/// <summary>
/// Loads the sprite named by nomeSfondo from a Resources folder and shows it on this object's
/// SpriteRenderer.
/// </summary>
public class CaricaSfondo : MonoBehaviour {
	
	public string nomeSfondo;
	// Use this for initialization
	void Awake() {
		if (gameObject.activeInHierarchy){
		// If no Resources asset has this name the sprite is null and the SpriteRenderer is left
		// empty.
		Sprite sprite = Resources.Load<Sprite>(nomeSfondo);
		
        
		
		GetComponent<SpriteRenderer>().sprite=sprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
