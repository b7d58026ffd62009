using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Tapping the bottone object asks the Social API to sign in; the result is only logged.
/// </summary>
public class ConnettiSePremuto : MonoBehaviour {

    public GameObject bottone;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == bottone)
            {

				// This call needs to be made before we can proceed to other calls in the Social API
					Social.localUser.Authenticate(success => {
						if (success){
							Debug.Log("Success");
						}else{
							Debug.Log("Unsuccess");
						}
					});
				

            }
        }



    }
}
