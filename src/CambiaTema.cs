/*
 * Toggles a light or dark theme, saved in PlayerPrefs under "TemaAttivato", each time this object
 * is tapped, and shows this object's renderer only while the dark theme is on. Start fills in
 * light when nothing is stored and then syncs the renderer. Tapping while dark switches to light
 * and takes the camera background from the TemaScuro component on the main camera. Tapping while
 * light also moves tick1 and tick2, saves their positions and several colour values, and then
 * switches to dark.
 */
using UnityEngine;

public class CambiaTema : MonoBehaviour {
	
	public GameObject tick,tick1,tick2;
	
	void Start () {
		// A first run with nothing stored counts as light, so the tap branches below have a value
		// to match.
		if (PlayerPrefs.GetString("TemaAttivato")==string.Empty)
			PlayerPrefs.SetString("TemaAttivato","Chiaro");
		
		if (PlayerPrefs.GetString("TemaAttivato")=="Scuro"){
			gameObject.GetComponent<Renderer>().enabled=true;
		}
		else {
			gameObject.GetComponent<Renderer>().enabled=false;
		}
		
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){
				// Only a ray whose first hit is this object's own collider toggles the theme; a
				// hit on anything in front of it is ignored.
				if(hit.collider.gameObject==gameObject){
					//Scuro diventa chiaro
					if (PlayerPrefs.GetString("TemaAttivato")=="Scuro"){
						PlayerPrefs.SetString("TemaAttivato","Chiaro");
						GetComponent<Renderer>().enabled=false;
						Camera.main.backgroundColor=Camera.main.GetComponent<TemaScuro>().coloreNormale;
					}
					else if (PlayerPrefs.GetString("TemaAttivato")=="Chiaro"){
						
						//Cambio icone per selezionare il tema
						tick1.transform.position=new Vector3(-0.47f,2.31f,tick1.transform.position.z);
						PlayerPrefs.SetFloat("xTick1",tick1.transform.position.x);
						PlayerPrefs.SetFloat("yTick1",tick1.transform.position.y);
						
						//Cambio colori presi
						PlayerPrefs.SetFloat("ColorePresiR",0.29f);
						PlayerPrefs.SetFloat("ColorePresiG",0.498f);
						PlayerPrefs.SetInt("CambiatoPresi",1);
						PlayerPrefs.SetFloat("ColorePresiB",0.839f);
						
						
						
						PlayerPrefs.SetString("TemaAttivato","Scuro");
						
						
						tick2.transform.position=new Vector3(0.523f,-0.7032f,tick2.transform.position.z);
						PlayerPrefs.SetFloat("xTick2",tick2.transform.position.x);
						PlayerPrefs.SetFloat("yTick2",tick2.transform.position.y);
						PlayerPrefs.SetFloat("ColorePossibiliR",0.498f);
						PlayerPrefs.SetFloat("ColorePossibiliG",0.498f);
						PlayerPrefs.SetFloat("ColorePossibiliB",0.498f);
						
						GetComponent<Renderer>().enabled=true;
						Camera.main.backgroundColor=Camera.main.GetComponent<TemaScuro>().coloreScuro;
					}
				}
			}
		}
		
		
		
		
	}
}
