/*
 * When this object is tapped, posts the last game's score to the Facebook feed. The text is
 * Italian when "Lingua" is 1 and English when it is 2; any other value posts nothing.
 */
using UnityEngine;

public class CondividiPunteggio : MonoBehaviour {

    private string punti;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        { //Input
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    // A stored score string takes priority; otherwise the int score from
                    // "UltimaPartita" is formatted with N0 digit grouping.
                    if (PlayerPrefs.GetString("SalvataggioPuntiStringaInfUltima")!=string.Empty){
						punti=PlayerPrefs.GetString("SalvataggioPuntiStringaInfUltima");
					}
					else {
						punti=PlayerPrefs.GetInt("UltimaPartita").ToString("N0");
					}
					// Commas become dots, so 1234567 formatted as "1,234,567" turns into
					// "1.234.567".
					punti=punti.Replace(",",".");
					
                    if (PlayerPrefs.GetInt("Lingua")==1){
                        // The link carries the user id when logged in and "guest" otherwise.
                        FB.Feed(
                        link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                        linkName: "Ho raggiunto "+punti+" punti nella modalità Infinito!",
                        linkCaption: "Qualcuno riuscirà a battermi?",
                        picture: "http://imageshack.com/a/img661/5083/nTIwtq.png");
                    }
                
                    if (PlayerPrefs.GetInt("Lingua")==2){
                        FB.Feed(
                        link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                        linkName: "I reached "+punti+" points in Unlimited mode!",
                        linkCaption: "Will someone be able to beat me?",
                        picture: "http://imageshack.com/a/img661/5083/nTIwtq.png");
                    }

                    
                }
            }
        }
    }
}
