/*
 * Slides this panel to the origin, at most once per instance, when "EvitaConnessione" and
 * "FallitoCollegamento" are both 1 and the user is not authenticated. It slides the panel away to
 * x = -9 once "SaltaFinestraGooglePlay" is 1 or after a button is tapped. "SìPlay" dismisses the
 * panel and stores the skip flag; "NoPlay" tries to sign in and dismisses the panel either way,
 * storing the skip flag only on success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EsciDopoConnessione : MonoBehaviour {

	private bool esci,fatto,via;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Checked every frame, so a stored skip flag keeps the panel moving away.
		if (PlayerPrefs.GetInt("SaltaFinestraGooglePlay")==1){
			esci=false;
			via=true;
		}
		
		if (PlayerPrefs.GetInt("EvitaConnessione")==1 && !Social.localUser.authenticated && !fatto && PlayerPrefs.GetInt("FallitoCollegamento")==1){
			esci=true;
			// fatto stops this check from sliding the panel in again after it has been dismissed.
			fatto=true;
		}
		
		if (esci){
			// A factor of deltaTime*4 closes about 7% of the gap per frame at 60 fps.
			transform.position=Vector3.Lerp(transform.position,new Vector3(0,0,0),Time.deltaTime*4);
		}
		if (via){
			transform.position=Vector3.Lerp(transform.position,new Vector3(-9,0,0),Time.deltaTime*4);
		}
		
		
		if (Input.GetMouseButtonDown(0)){ //Input
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){
				if (hit.collider.gameObject.name=="SìPlay"){
					via=true;
					esci=false;
					PlayerPrefs.SetInt("SaltaFinestraGooglePlay",1);
					
				}
				if (hit.collider.gameObject.name=="NoPlay"){
					// The callback may run frames later; until then the panel stays where it is.
					Social.localUser.Authenticate(success => {
						if (success){
							PlayerPrefs.SetInt("SaltaFinestraGooglePlay",1);
							esci=false;
							via=true;
						}else{
							
							esci=false;
							via=true;
						}
					});
					
				}
				
			}
		}
		
	}
}
