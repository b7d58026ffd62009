/*
 * Deactivates this object once the stored multiplier duration reaches 15 (durata true) or the
 * multiplier limit reaches 10000000 (durata false). It writes the cap back, so a larger stored
 * value is cut down to it.
 */
using UnityEngine;

public class DisattivaSeLimiteRaggiunto : MonoBehaviour {

    public bool durata;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (durata)
        {
            if (PlayerPrefs.GetFloat("DurataMoltiplicatore")>=15)
            {
                gameObject.SetActive(false);
                PlayerPrefs.SetFloat("DurataMoltiplicatore",15);
            }
        }
        else {
            if (PlayerPrefs.GetInt("LimiteMoltiplicatore") >= 10000000)
            {
                gameObject.SetActive(false);
                PlayerPrefs.SetInt("LimiteMoltiplicatore", 10000000);
            }
        }



    }
}
