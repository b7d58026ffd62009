using UnityEngine;

/// <summary>
/// Charges credits for power-ups and the surprise pack, and keeps one stored count per power-up
/// under the name of the item's parent object.
/// </summary>
public class AcquistaBonus : MonoBehaviour {

	//prendi
	bool presoPacco = false;
	
	
	//timer
	public float timer = 1.5f;
	
	//array
	GameObject[] tutto;

	//costi
	public int costo4x;
	public int costoMagnete;
	public int costoDito;
	public int costoTarget;
	public int costoPacchetto;
	public int costoBox;
	public int costoRisMeta;
	public int costoRisTutta;
	public int costoGun;
	public int costoRaddoppia;
	public int costoAcaso;
	
	// Use this for initialization
	void Start () {
	
		// The scene is captured once at start, so objects created later are not reached by the
		// pack's swap.
		tutto = FindObjectsOfType<GameObject>();

	}
	
	// Update is called once per frame
	public void Update () {
	
		// Holding "q" or "w" takes one credit away or adds one credit on each frame.
		if (Input.GetKey("q")) {
			
			PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - 1);
			
		}
		if (Input.GetKey("w")) {
			
			PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") + 1);
			
		}

		//se premi pacco aspetta poi scambia
		if(presoPacco){
			
			timer -= Time.deltaTime;
		}
		// The scene load only fires after a pack has been bought, because the timer only counts
		// down once presoPacco is set. Example: with the default 1.5, the unwrap scene opens about
		// 1.5 seconds after the purchase.
		if(timer < 0){
				
			Application.LoadLevel("ScartaPacco");
		}
	
	}

	/// <summary>
	/// Click is not called from this class. It only does anything in a frame where the mouse button
	/// went down.
	/// </summary>
	public void Click() {
		
		if (Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {


				// Every power-up button has the same name, so the parent's name both picks the
				// price and serves as the inventory key. It must match the stored key exactly.
				if (hit.collider.gameObject.name == "CompraBonus") {



					//Bonus 4x

					if(hit.collider.gameObject.transform.parent.name == "Bonus4x"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;

						//ho abbastanza crediti?
					if(PlayerPrefs.GetInt("Crediti") >= costo4x){
						//sì
						
						//aggiungi bonus alle inventario
						PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
						
						//sottrai crediti
						PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo4x);
						
						//fa suono
						GetComponent<AudioSource>().Play();
						
						//riattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;

						} else {
						//no
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
					}
					}



					//Bonus Magnete

					if(hit.collider.gameObject.transform.parent.name == "BonusMagnete"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoMagnete){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;

							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoMagnete);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}




					//Bonus Dito
					
					if(hit.collider.gameObject.transform.parent.name == "BonusDito"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoDito){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoDito);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}



					//Bonus Target

					if(hit.collider.gameObject.transform.parent.name == "BonusTarget"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoTarget){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoTarget);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}

					//Bonus Box
					
					if(hit.collider.gameObject.transform.parent.name == "BonusBox"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoBox){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoBox);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}
					// Bonus Riset Meta
					if(hit.collider.gameObject.transform.parent.name == "BonusRisMeta"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoRisMeta){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoRisMeta);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}




					//Bonus Risurrezione Tutta
					
					if(hit.collider.gameObject.transform.parent.name == "BonusRisTutta"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoRisTutta){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoRisTutta);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}

					// Bonus Gun
					
					if(hit.collider.gameObject.transform.parent.name == "BonusGun"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoGun){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoGun);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}

					// Bonus Raddoppia
					
					if(hit.collider.gameObject.transform.parent.name == "BonusRaddoppia"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >= costoRaddoppia){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoRaddoppia);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}
					// Bonus Per Caso
					if(hit.collider.gameObject.transform.parent.name == "BonusPerCaso"){
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") >=costoAcaso){
							//sì
							
							//riattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;
							
							//aggiungi bonus all'inventario
							PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name, PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) + 1);
							
							//sottrai crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoAcaso);
							
							//fa suono
							GetComponent<AudioSource>().Play();
							
						} else {
							//no
							
							//disattiva script
							hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
							
						}
					}

				}



				// The pack adds nothing to the inventory. Instead it starts the countdown to the
				// unwrap scene and tells every LerpIniziale found at start to swap.
				if (hit.collider.gameObject.name == "CompraBonusPacco") {


					//disattiva script
					hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
					
					//ho abbastanza crediti?
					// A pack already bought waits for its scene and is not charged again.
					if(PlayerPrefs.GetInt("Crediti") >= costoPacchetto && !presoPacco){
						//sì
						
						//riattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = true;

						//sottrai crediti
						PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costoPacchetto);

						//fa suono
						GetComponent<AudioSource>().Play();
						
						//prendi
						presoPacco = true;
						
						//scambia
						for(int i = 0; i < tutto.Length; i ++){
							
							// Only objects that carry a LerpIniziale are swapped. Any object
							// destroyed since Start would throw an exception here.
							if(tutto[i].GetComponent<LerpIniziale>() != null){
								
								tutto[i].GetComponent<LerpIniziale>().Scambia();
								
							}
						}

					} else {
						//no
						
						//disattiva script
						hit.collider.gameObject.GetComponent<EsciAlTocco>().eenabled = false;
						
					}



				}

			}

	}




}
}
