/*
 * Holds a sprite and a text on an object kept across scene loads.
 */
using UnityEngine;

public class ContieniImmagineFB : MonoBehaviour {

    public UnityEngine.Sprite immagineFB;
    public string testo;
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
	}

}
