/*
 * Shows a prompt window after enough scene loads: each Awake lowers the "NumeroVolteFinestra"
 * counter, and the window appears only once it passes -volta while "PuoiMostrare" is 0. "Sì" adds
 * 5 credits, blocks future prompts and opens a store page; "No" only blocks future prompts;
 * "PiuTardi" resets the counter. Each choice reverses the children's LerpIniziale transitions,
 * disables the "Collider" child and hides the window after timerxDisattivare seconds.
 */
using UnityEngine;

public class EsciAlla10Volta : MonoBehaviour {
	
	private bool esci;
	public int volta=10;
	public bool pagFb;
	private bool disattiva;
    public float timerxDisattivare=0.3f;
	
	// Use this for initialization
	
	
	void Awake () {
		
        PlayerPrefs.SetInt("NumeroVolteFinestra", PlayerPrefs.GetInt("NumeroVolteFinestra") -1);
        // With volta 10 and a counter starting at 0, the first Awake leaves -1, and the window
        // first shows on the 11th Awake, when the counter reaches -11.
        if (PlayerPrefs.GetInt("NumeroVolteFinestra")<volta*-1 && PlayerPrefs.GetInt("PuoiMostrare")==0){
            esci=true;
            gameObject.SetActive(true); 
            // Calls GestisciLerp.Awake on the "Script" object directly once the window is chosen
            // to show.
            GameObject.Find("Script").GetComponent<GestisciLerp>().Awake();
        }
        else {
            gameObject.SetActive(false);
        }
        

        
        
        
	}
	
	// Update is called once per frame
	void Update () {
		
		if (esci && Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){
				if (hit.collider.gameObject.name=="Sì"){
					PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+5);
					// Setting "PuoiMostrare" to 1 stops the check in Awake from passing again.
					PlayerPrefs.SetInt("PuoiMostrare",1);
					esci=false;
                    Application.OpenURL("market://details?id=com.jalrolio.novepeernove");
					foreach(Transform child in transform){
						if (child.gameObject.GetComponent<LerpIniziale>()!=null){
							child.gameObject.GetComponent<LerpIniziale>().Scambia();}
					}
					transform.FindChild("Collider").gameObject.SetActive(false);
					disattiva=true;

				    
					
				}
				if (hit.collider.gameObject.name=="No"){
					esci=false;
					PlayerPrefs.SetInt("PuoiMostrare",1);
					
					foreach(Transform child in transform){
						if (child.gameObject.GetComponent<LerpIniziale>()!=null){
							child.gameObject.GetComponent<LerpIniziale>().Scambia();}
					}
					transform.FindChild("Collider").gameObject.SetActive(false);
					disattiva=true;
				}
				if (hit.collider.gameObject.name=="PiuTardi"){
					esci=false;
                    // Resetting to 0 means another volta+1 loads pass before the next prompt.
                    PlayerPrefs.SetInt("NumeroVolteFinestra",0);
					foreach(Transform child in transform){
						if (child.gameObject.GetComponent<LerpIniziale>()!=null){
							child.gameObject.GetComponent<LerpIniziale>().Scambia();}
					}
					transform.FindChild("Collider").gameObject.SetActive(false);
					disattiva=true;
				}

				
			}
		}
		
		// The hide waits until timerxDisattivare runs below 0 after a choice, so the children's
		// reversed transitions play first.
		if (disattiva){
			timerxDisattivare-=Time.deltaTime;
			if (timerxDisattivare<0){
				gameObject.SetActive(false);
			}
		}
		
	}
}
