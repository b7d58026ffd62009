/*
 * Challenge-set menu. A click whose raycast hits set1 to set5 plays clip, stores the scene name
 * Sfide1 to Sfide5 in livello, and calls Scambia on each LerpIniziale found at Start. Once livello
 * is set, attesa counts down and the scene loads when it drops below zero.
 */
using UnityEngine;

public class ScegliSetSfide : MonoBehaviour {
	public GameObject set1;
	public GameObject set2;
	public GameObject set3;
	public GameObject set4;
	public GameObject set5;
	private GameObject[] tutto;
	public AudioClip clip;
	public float attesa;
	public string livello=string.Empty;
	void Start () {
		// The object list is captured once, so objects created after Start never receive Scambia.
		tutto=FindObjectsOfType<GameObject>();
	}
	

	void Update () {
		if(livello!=string.Empty){
			attesa-=Time.deltaTime;
		}
		// LoadLevel is called again on every frame while attesa stays below zero, until the scene
		// changes.
		if(attesa<0){
			Application.LoadLevel(livello);
		}
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				// Clicks are still accepted after a choice. A later click on another set replaces
				// livello and calls Scambia again without resetting attesa.
				if(hit.collider.gameObject==set1){
					GetComponent<AudioSource>().clip = clip;
					GetComponent<AudioSource>().Play();
					livello="Sfide1";
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==set2){
					GetComponent<AudioSource>().clip = clip;
					GetComponent<AudioSource>().Play();
					livello="Sfide2";
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==set3){
					GetComponent<AudioSource>().clip = clip;
					GetComponent<AudioSource>().Play();
					livello="Sfide3";
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==set4){
					GetComponent<AudioSource>().clip = clip;
					GetComponent<AudioSource>().Play();
					livello="Sfide4";
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==set5){
					GetComponent<AudioSource>().clip = clip;
					GetComponent<AudioSource>().Play();
					livello="Sfide5";
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
			}
		}
	}
}
