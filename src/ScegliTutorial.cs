/*
 * Tutorial choice menu. Tapping tutNorm, scritte or nnt, or pressing Escape, which acts like nnt,
 * sets one flag, plays the sound and calls Scambia on each LerpIniziale found at Start. Once a
 * flag is set, attesa counts down, and below zero the matching scene loads.
 */
using UnityEngine;

public class ScegliTutorial : MonoBehaviour {
	public GameObject tutNorm;
	public GameObject scritte;
	public GameObject nnt;
	public float attesa;
	private bool presoT;
	private bool presoS;
	private bool presoNN;
	private GameObject[] tutto;
	// Use this for initialization
	void Start () {
		tutto=FindObjectsOfType<GameObject>();

	}
	void Update () {
		// Escape, like a tap, counts only before a choice has been made.
		if(Input.GetKeyDown(KeyCode.Escape) && !presoS && !presoT && !presoNN){
			// Escape sets the same flag as nnt, so it leads to MenuIniziale.
			presoNN=true;
			GetComponent<AudioSource>().Play();
			for(int i=0;i<tutto.Length;i++){
				if(tutto[i].GetComponent<LerpIniziale>()!=null){
					tutto[i].GetComponent<LerpIniziale>().Scambia();
				}
			}
		}
		// The flag checks allow only the first choice. If Escape and a tap arrive in the same
		// frame, Escape runs first and sets presoNN, so the tap is ignored.
		if(Input.GetMouseButtonDown(0) && !presoS && !presoT && !presoNN){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.gameObject==tutNorm){
					presoT=true;
					GetComponent<AudioSource>().Play();
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==scritte){
					presoS=true;
					GetComponent<AudioSource>().Play();
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
				if(hit.collider.gameObject==nnt){
					presoNN=true;
					GetComponent<AudioSource>().Play();
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
				}
			}
		}
		if(presoS || presoT || presoNN){
			attesa-=Time.deltaTime;
		}
		// presoS is checked before presoNN. The remaining case, presoT, loads IstruzioniBase.
		if(attesa<0){
			if(presoS){
				Application.LoadLevel("Tutorial");
			}else if(presoNN){
				Application.LoadLevel("MenuIniziale");
			}
			else{
				Application.LoadLevel("IstruzioniBase");
			}
		}
	}
}
