/*
 * Highlights this object's children one at a time, moving to the next every 0.8 seconds and
 * wrapping back to the first. The current child eases toward finale and the others toward
 * iniziale.
 */
using UnityEngine;

public class ScegliCasella : MonoBehaviour {
	public int numeroCasella;
	public Color iniziale;
	public Color finale;
	public bool spegni;
	private float timer=0.8f;
	// Use this for initialization
	void Start () {
	
	}
	void Update () {
		timer-=Time.deltaTime;
		if(timer<0){
			numeroCasella++;
			if(numeroCasella>(transform.childCount-1)){
				numeroCasella=0;
			}
			timer=0.8f;
		}
		for(int i=0;i<transform.childCount;i++){
			// With spegni set, every child fades back toward iniziale. The 7.5 rate makes fading
			// out quicker than the 4 rate used for the highlight.
			if(i==numeroCasella && !spegni){
				transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color=Color.Lerp(transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color,finale,Time.deltaTime*4f);
			}else{
				transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color=Color.Lerp(transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color,iniziale,Time.deltaTime*7.5f);
			}
		}
	}
}
