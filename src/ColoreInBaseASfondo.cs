/*
 * Finds which background from 0 to 19 has "Sfondo"+i set to 2, lowers every colour's alpha by 0.3,
 * and passes that background's colour to LerpIniziale as its end colour.
 */
using UnityEngine;

public class ColoreInBaseASfondo : MonoBehaviour {

	public Color[] coloreSfondo;
	private bool testo,sprite;
	private int indice;
	// Use this for initialization
	void Awake () {
		// The last match wins; with no match indice stays 0.
		for (int i=0;i<20;i++){
			if (PlayerPrefs.GetInt("Sfondo"+i)==2){
				indice=i;
			}
		}
		for (int i=0;i<coloreSfondo.Length;i++){
			coloreSfondo[i]=new Color(coloreSfondo[i].r,coloreSfondo[i].g,coloreSfondo[i].b,coloreSfondo[i].a-0.3f);
		}
		if (GetComponent<TextMesh>()!=null){
			testo=true;
		}
		else {
			sprite=true;
		}
		
		if (sprite){
			GetComponent<LerpIniziale>().coloreFinale=coloreSfondo[indice];
		}
		if (testo){
			GetComponent<LerpIniziale>().coloreFinale=coloreSfondo[indice];
		}
	}
	
	
}
