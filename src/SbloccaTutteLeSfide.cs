/*
 * Counts clicks whose raycast hits this object's collider. After more than twenty, it sets Sfida0
 * to Sfida45 to 2, sets Crediti to 1000000 and resets the count.
 */
using UnityEngine;

public class SbloccaTutteLeSfide : MonoBehaviour {
	private int volte;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.gameObject==gameObject){
					volte++;
				}
			}
		}
		if(volte>20){
			for(int i =0;i<46;i++){
				PlayerPrefs.SetInt ("Sfida"+i.ToString(),2);
			}
			volte=0;
			PlayerPrefs.SetInt ("Crediti",1000000);
		}
	}
}
