using UnityEngine;

/// <summary>
/// Keeps this object across scene loads; Unity allows the call to repeat every frame.
/// </summary>
public class DontDestroyE : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	DontDestroyOnLoad(gameObject);
	}
}
