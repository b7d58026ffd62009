/*
 * While griglia.moltiplicatore is above 1, lerps this text or sprite colour toward the inverse of
 * the camera background and keeps its alpha; otherwise it eases back to the colour captured in
 * Start. The textB and spriteB flags pick which component is driven.
 */
using UnityEngine;

public class ColoreNegativoSe : MonoBehaviour {
	
	public GrigliaDiGioco griglia;
	private TextMesh questo;
	private SpriteRenderer questoB;
	/// <summary>
	/// Built from RGB only, so its alpha is 1 and easing back also brings alpha back to 1.
	/// </summary>
	private Color iniziale;
	
	public bool spriteB,textB;
	// Use this for initialization
	void Start () {
	if (textB){questo=GetComponent<TextMesh>();		iniziale=new Color(GetComponent<TextMesh>().color.r,GetComponent<TextMesh>().color.g,GetComponent<TextMesh>().color.b);}	
				 // If both flags are set, the sprite's colour overwrites the text's as the start
				 // colour.
				 if (spriteB){questoB=GetComponent<SpriteRenderer>(); 			iniziale=new Color(GetComponent<SpriteRenderer>().color.r,GetComponent<SpriteRenderer>().color.g,GetComponent<SpriteRenderer>().color.b);}
				
	}
	
	// Update is called once per frame
	void Update () {
		
		if (textB){
			
			if (griglia.moltiplicatore>1){
			
				// The factor deltaTime*10 is about 0.17 per frame at 60 fps, against about 0.07
				// for the *4 return, so the change is faster than the return.
				questo.color=Color.Lerp(questo.color,new Color(1-Camera.main.backgroundColor.r,1-Camera.main.backgroundColor.g,1-Camera.main.backgroundColor.b,questo.color.a),Time.deltaTime*10);
			}
			else {
				questo.color=Color.Lerp(questo.color,iniziale,Time.deltaTime*4);	
			}
		}
		
		if (spriteB){
			
			if (griglia.moltiplicatore>1){
			
				questoB.color=Color.Lerp(questoB.color,new Color(1-Camera.main.backgroundColor.r,1-Camera.main.backgroundColor.g,1-Camera.main.backgroundColor.b,questoB.color.a),Time.deltaTime*10);
			}
			else {
				questoB.color=Color.Lerp(questoB.color,iniziale,Time.deltaTime*4);	
			}
			
		}
		
	}
	
	
}
