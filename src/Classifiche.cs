using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Tapping the ClassificaGoogle or Obiettivi objects opens the leaderboard or achievements UI,
/// signing in first if needed.
/// </summary>
public class Classifiche : MonoBehaviour {

    public GameObject audioMini;
    
    // Use this for initialization
	void Start () {


    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.name=="ClassificaGoogle")
                    {
                     // Only an authenticated user gets the leaderboard directly; otherwise sign-in
                     // is requested first.
                     if (Social.localUser.authenticated) {
                     Social.ShowLeaderboardUI();
                    }
                else{

				// This call needs to be made before we can proceed to other calls in the Social API
					Social.localUser.Authenticate(success => {
						if (success){
							Debug.Log("Success");
							// Opened once the sign-in has answered.
							Social.ShowLeaderboardUI();
						}else{
							Debug.Log("Unsuccess");
						}
					});
				
			}
                    // The click sound plays whether or not the UI opened.
                    audioMini.GetComponent<AudioSource>().Play();
                
                }
                    
                    // Unlike the leaderboard branch, the achievements UI is not opened here after
                    // sign-in; another tap is needed.
                    if (hit.collider.gameObject.name == "Obiettivi")
                {
                    if (Social.localUser.authenticated) {
                     Social.ShowAchievementsUI();
                    }
                    else {

					// This call needs to be made before we can proceed to other calls in the Social API
						Social.localUser.Authenticate(success => {
							if (success){
								Debug.Log("Success");
							}else{
								Debug.Log("Unsuccess");
							}
						});
				
				}
                    audioMini.GetComponent<AudioSource>().Play();
                }
                    
                    

                    }
               
        }
        
        

    }
}
