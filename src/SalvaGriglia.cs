/*
 * Saves and restores the game board through PlayerPrefs, using the GrigliaDiGioco component on
 * this object and each child tile. Salva writes each child's tag, its durata entry and a sprite
 * name, plus score, multiplier, time, moves and cart moves. StartA reads the same keys back and
 * maps each sprite name to the same GrigliaDiGioco sprite field. Child names must parse as Int16
 * because they index durata. OnApplicationPause saves only after a two-second unscaled timer has
 * run out, and scores above two billion go to a separate text key that StartA prefers and then
 * clears.
 */
using UnityEngine;

public class SalvaGriglia : MonoBehaviour {
	public GameObject moltiplicatore;
	public GameObject copiaMoltiplicatore;
	/// <summary>
	/// Restores only when a saved multiplier above zero exists. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so without a save nothing here changes. Nothing in this class calls StartA.
	/// </summary>
	public void StartA(){
		if(PlayerPrefs.GetInt("SalvataggioMoltiplicatore")>0){
			GetComponent<GrigliaDiGioco>().punti=PlayerPrefs.GetInt("SalvataggioPunti");
			// The text score replaces the int score. Clearing it means a later restore falls back
			// to the int key unless Salva writes new text. Convert.ToInt64 throws if the text is
			// not numeric.
			if(PlayerPrefs.GetString("SalvataggioPuntiStringa")!=string.Empty){
				GetComponent<GrigliaDiGioco>().punti=System.Convert.ToInt64(PlayerPrefs.GetString("SalvataggioPuntiStringa"));
				PlayerPrefs.SetString("SalvataggioPuntiStringa",string.Empty);
			}
			GetComponent<GrigliaDiGioco>().mosse=PlayerPrefs.GetInt("SalvataggioMosse");
			// The multiplier timer is not saved; every restore resets it to 4.
			GetComponent<GrigliaDiGioco>().timerMoltiplicatore=4f;
			GetComponent<GrigliaDiGioco>().moltiplicatore=PlayerPrefs.GetInt("SalvataggioMoltiplicatore");
			GetComponent<GrigliaDiGioco>().tempo=PlayerPrefs.GetFloat("SalvataggioTempo");
			// scendiTimer is only ever set true here, never set false for a multiplier of 1.
			if(GetComponent<GrigliaDiGioco>().moltiplicatore>1){
				GetComponent<GrigliaDiGioco>().scendiTimer=true;
			}
			
			moltiplicatore.GetComponent<TextMesh>().text="x"+GetComponent<GrigliaDiGioco>().moltiplicatore.ToString();
			copiaMoltiplicatore.GetComponent<TextMesh>().text="x"+GetComponent<GrigliaDiGioco>().moltiplicatore.ToString();
			foreach(Transform g in transform){
				// g.name must be a number that fits Int16 and lies inside durata's bounds, or this
				// line throws. A missing Durata key restores 0.
				GetComponent<GrigliaDiGioco>().durata[System.Convert.ToInt16(g.name)]=PlayerPrefs.GetInt("Durata"+g.name);
				// A non-zero restored score clears colore on each tile's LerpIniziale.
				if(GetComponent<GrigliaDiGioco>().punti!=0){
					g.GetComponent<LerpIniziale>().colore=false;
				}
				g.tag=PlayerPrefs.GetString("Salvataggio"+g.name+"Tag");
				// An unmatched or missing sprite name leaves the tile's current sprite unchanged.
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteCol"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteCol;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteRiga"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteRiga;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteMolti"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteMolti;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteBase"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteBase;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteNuke"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteNuke;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteMeno"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteMeno;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteCarro"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteCarro;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteQuad"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteQuad;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteQuattro"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteQuattro;
				}
				if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteOtto"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteOtto;
				}if(PlayerPrefs.GetString("Salvataggio"+g.name+"Sprite")=="SpriteBacchetta"){
					g.gameObject.GetComponent<SpriteRenderer>().sprite=GetComponent<GrigliaDiGioco>().spriteBacchetta;
				}
			}
			if(GetComponent<GrigliaDiGioco>().punti!=0){
				GetComponent<GrigliaDiGioco>().primo=false;
			}
			// Cart moves are restored only when the saved value differs from copiaMosseCarro, and
			// only in that case are both distances reset to 1.
			if(PlayerPrefs.GetInt("SalvataggioMosseCarro")!=GetComponent<GrigliaDiGioco>().copiaMosseCarro){
				GetComponent<GrigliaDiGioco>().distanzaO=1;
				GetComponent<GrigliaDiGioco>().distanzaXY=1;
				GetComponent<GrigliaDiGioco>().mosseCarro=PlayerPrefs.GetInt("SalvataggioMosseCarro");
			}
		}
	}
	/// <summary>
	/// Seconds that must pass before OnApplicationPause may call Salva.
	/// </summary>
	float timer = 2;
	/// <summary>
	/// Unscaled time keeps the countdown running even when timeScale is 0. The countdown stops once
	/// the timer reaches zero or below, so it stays at or just under zero.
	/// </summary>
	void Update(){
		if(timer>0){
			timer-=Time.unscaledDeltaTime;
		}
	}
	/// <summary>
	/// Writes the full board only while the score is at most two billion, since the score is cast to
	/// int when saved; above that only the score text is written.
	/// </summary>
	public void Salva(){
		if(GetComponent<GrigliaDiGioco>().punti<=2000000000){
			foreach(Transform v in transform){
				PlayerPrefs.SetString("Salvataggio"+v.name+"Tag",v.tag);
				PlayerPrefs.SetInt("Durata"+v.name,GetComponent<GrigliaDiGioco>().durata[System.Convert.ToInt16(v.name)]);
				// If no comparison matches, the Sprite key keeps whatever was saved before. If two
				// sprite fields hold the same sprite, the later check wins.
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteCol){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteCol");
				}		
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteRiga){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteRiga");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteMolti){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteMolti");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteBase){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteBase");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteNuke){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteNuke");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteMeno){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteMeno");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteCarro){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteCarro");
				}	
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteQuad){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteQuad");
				}
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteOtto){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteOtto");
				}
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteQuattro){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteQuattro");
				}
				if(v.gameObject.GetComponent<SpriteRenderer>().sprite==GetComponent<GrigliaDiGioco>().spriteBacchetta){
					PlayerPrefs.SetString("Salvataggio"+v.name+"Sprite","SpriteBacchetta");
				}
			}
			// This cast is exact, because punti is at most 2,000,000,000 here, below int.MaxValue
			// of 2,147,483,647.
			PlayerPrefs.SetInt("SalvataggioPunti",(int)GetComponent<GrigliaDiGioco>().punti);
			PlayerPrefs.SetInt("SalvataggioMoltiplicatore",GetComponent<GrigliaDiGioco>().moltiplicatore);
			PlayerPrefs.SetFloat("SalvataggioTempo",GetComponent<GrigliaDiGioco>().tempo);
			PlayerPrefs.SetInt("SalvataggioMosse",GetComponent<GrigliaDiGioco>().mosse);
			PlayerPrefs.SetInt("SalvataggioMosseCarro",GetComponent<GrigliaDiGioco>().mosseCarro);
			Debug.Log("Salvato");
		}else if(GetComponent<GrigliaDiGioco>().punti>2000000000){
			PlayerPrefs.SetString("SalvataggioPuntiStringa",GetComponent<GrigliaDiGioco>().punti.ToString());
		}
	}
	/// <summary>
	/// pauseStatus is ignored, so this runs on both pause and resume. The text-score branch does
	/// not wait for the timer.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(timer<0 && GetComponent<GrigliaDiGioco>().punti<=2000000000){
			Salva();
		}else if(GetComponent<GrigliaDiGioco>().punti>2000000000){
			PlayerPrefs.SetString("SalvataggioPuntiStringa",GetComponent<GrigliaDiGioco>().punti.ToString());
		}
	}
}
