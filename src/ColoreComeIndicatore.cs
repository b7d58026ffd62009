using UnityEngine;

/// <summary>
/// Copies the RGB of another object's material colour every frame, keeping this sprite fully
/// opaque.
/// </summary>
public class ColoreComeIndicatore : MonoBehaviour {

    public GameObject indicatore;
    private SpriteRenderer questo;
	// Use this for initialization
	void Start () {
        questo=GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // Reading material creates a per-renderer material instance in Unity the first time it is
        // accessed.
        questo.color=new Color(indicatore.GetComponent<Renderer>().material.color.r,indicatore.GetComponent<Renderer>().material.color.g,indicatore.GetComponent<Renderer>().material.color.b,1);
	}
}
