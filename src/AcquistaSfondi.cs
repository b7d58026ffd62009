/*
 * Sells background slots for credits. A left-click is raycast into the scene, and a hit on a
 * collider named RettangoloAcquista is priced by its parent's name, Sfondo1 to Sfondo11, each
 * paired with the costo field of the same number. The balance and ownership live only in
 * PlayerPrefs: the balance under Crediti, and ownership under each parent's name, where 0 means
 * not owned.
 */
using UnityEngine;

/// <summary>
/// Costs are public fields, so Unity fills them from the inspector; costoN prices the object whose
/// parent is named SfondoN. A field left at 0 still needs at least 1 credit, since every check is
/// strictly greater.
/// </summary>
public class AcquistaSfondi : MonoBehaviour {

	//costi
	public int costo1;
	public int costo2;
	public int costo3;
	public int costo4;
	public int costo5;
	public int costo6;
	public int costo7;
	public int costo8;
	public int costo9;
	public int costo10;
	public int costo11;

	// Use this for initialization
	void Start () {

		// GetInt returns 0 for a key never saved, so on a first run Sfondo0 becomes 1 and counts
		// as owned without a purchase; any other stored value is kept.
		if (PlayerPrefs.GetInt("Sfondo0") == 0) {
		
			PlayerPrefs.SetInt("Sfondo0",1);

		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// True only in the frame the press starts, so holding the button buys at most once per
		// press.
		if (Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only the nearest collider under the pointer is tested; a click on empty space does
			// nothing.
			if (Physics.Raycast (ray, out hit)) {
				
				
				// The collider only marks a buy button; which background is bought comes from its
				// parent's name.
				if (hit.collider.gameObject.name == "RettangoloAcquista") {
					
					
					
					//Sfondo1
					if(hit.collider.gameObject.transform.parent.name == "Sfondo1"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo1 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì

							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo1);

							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								// A sale needs strictly more credits than the price and a key
								// still at 0. With costo1 at 50, a balance of 50 is refused, while
								// 51 leaves 1 credit and sets Sfondo1 to 1; a second tap then
								// fails the key check and charges nothing.
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);

								//suono
								GetComponent<AudioSource>().Play();
							}


						} 
					
					}

					//Sfondo2
					if(hit.collider.gameObject.transform.parent.name == "Sfondo2"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo2 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo2);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								// The write between the two checks touches only Crediti, so the
								// key is still 0 here and the sound plays on each accepted sale.
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo3
					if(hit.collider.gameObject.transform.parent.name == "Sfondo3"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo3 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo3);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								// Because the balance must exceed the price, a sale leaves at
								// least 1 credit.
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo4
					if(hit.collider.gameObject.transform.parent.name == "Sfondo4"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo4 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo4);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								// Only 1 is written here, but any non-zero value, such as the 2
								// that AbilitaBordo tests for, also blocks a sale.
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo5
					if(hit.collider.gameObject.transform.parent.name == "Sfondo5"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo5 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo5);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo6
					if(hit.collider.gameObject.transform.parent.name == "Sfondo6"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo6 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo6);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo7
					if(hit.collider.gameObject.transform.parent.name == "Sfondo7"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo7 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo7);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo8
					if(hit.collider.gameObject.transform.parent.name == "Sfondo8"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo8 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo8);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo9
					if(hit.collider.gameObject.transform.parent.name == "Sfondo9"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo9 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo9);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo10
					if(hit.collider.gameObject.transform.parent.name == "Sfondo10"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo10 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo10);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

					//Sfondo11
					if(hit.collider.gameObject.transform.parent.name == "Sfondo11"){
						
						//ho abbastanza crediti?
						if(PlayerPrefs.GetInt("Crediti") > costo11 && PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
							//sì
							
							//scala crediti
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - costo11);
							
							//compra sfondo
							if(PlayerPrefs.GetInt(hit.collider.gameObject.transform.parent.name) == 0){
								// A parent with any other name, Sfondo0 included, matches no
								// branch, so the click is ignored without charge.
								PlayerPrefs.SetInt(hit.collider.gameObject.transform.parent.name,1);
								
								//suono
								GetComponent<AudioSource>().Play();
							}
							
							
						} 
						
					}

				}


			}
			
		}
	}
}
