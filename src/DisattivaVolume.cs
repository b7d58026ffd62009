using UnityEngine;

public class DisattivaVolume : MonoBehaviour {

	// Use this for initialization
	void Start () {

            // A missing Volume key also reads as 0, so sound starts muted until the key is set.
            if (PlayerPrefs.GetInt("Volume") == 0) {
                GetComponent<AudioSource>().volume = 0;
            }
            
		
		

	}
	// Update is called once per frame
	void Update () {
	
	}
}
