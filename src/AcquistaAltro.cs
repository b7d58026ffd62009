using UnityEngine;
using System;

public class AcquistaAltro : MonoBehaviour {

	//variabili (primo costo)

	public TextMesh costo;
	string costoInt;

	//variabili (secondo costo)

	public TextMesh costo2;
	string costoInt2;

	/// <summary>
	/// A stored value of 0 also covers a key that was never saved, so a first run starts at a limit
	/// of 4096 and a duration of 10.
	/// </summary>
	void Start () {
	
		if (PlayerPrefs.GetInt ("LimiteMoltiplicatore") == 0) {

			PlayerPrefs.SetInt("LimiteMoltiplicatore", 4096);

		}

		if (PlayerPrefs.GetFloat ("DurataMoltiplicatore") == 0) {
			
			PlayerPrefs.SetFloat("DurataMoltiplicatore",10);
		}

	}

	// Update is called once per frame
	void Update () {



		// Holding "i" puts both upgrades back to their starting values on every frame the key is
		// down.
		if (Input.GetKey("i")) {

			PlayerPrefs.SetInt("LimiteMoltiplicatore",4096);
			PlayerPrefs.SetFloat("DurataMoltiplicatore",10);

		}

		// Holding "a" adds one credit per frame, not one per press.
		if (Input.GetKey("a")) {
			
			PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+1);
			
		}

		//indica costo (primo costo)

		costoInt = (PlayerPrefs.GetInt ("LimiteMoltiplicatore") / 4096 * 8).ToString();




		//indica costo (secondo costo)

		costoInt2 = ((PlayerPrefs.GetFloat ("DurataMoltiplicatore")-10) * 20).ToString ();

		// Below a duration of 10.5 the formula gives less than 10, so the price never shows under
		// 10. Example: duration 10 gives 0, which is shown as 10; duration 12 gives 40.
		if (Convert.ToSingle(costoInt2) < 10) {
						
						costoInt2 = "10";
				}

	


		//scrivi costo in italiano o inglese (primo)

		if (PlayerPrefs.GetInt("Lingua") == 1) {
			
			costo.text = "Costo: " + costoInt + " crediti";
			
		}
		
		if (PlayerPrefs.GetInt("Lingua") == 2) {
			
			costo.text = "Cost: " + costoInt + " credits";
			
		}



		//scrivi costo in italiano o inglese (secondo)



		costoInt2 = (Convert.ToInt32(Convert.ToSingle(costoInt2))).ToString ();

		if (PlayerPrefs.GetInt("Lingua") == 1) {
			
			costo2.text = "Costo: " + costoInt2 + " crediti";
			
		}
		
		if (PlayerPrefs.GetInt("Lingua") == 2) {
			
			costo2.text = "Cost: " + costoInt2 + " credits";
		
		}

		//cosa succede toccando

		if (Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {

				// The purchase needs strictly more credits than the price, so a balance equal to
				// the cost is refused; a limit already at the cap has nothing left to sell.
				if (hit.collider.gameObject.name == "AumentaMoltiplicatore" && PlayerPrefs.GetInt("Crediti") > Convert.ToSingle(costoInt) && PlayerPrefs.GetInt("LimiteMoltiplicatore") < 10000000) {

					//suona
					GetComponent<AudioSource>().Play();

					//raddoppia moltiplicatore
					if(PlayerPrefs.GetInt("LimiteMoltiplicatore") > 10000000){

						// Not reached, as the purchase is refused at the cap; a doubling from
						// below can pass 10000000 until DisattivaSeLimiteRaggiunto clamps it.
						PlayerPrefs.SetInt("LimiteMoltiplicatore",10000000);

					}
					
					PlayerPrefs.SetInt ("LimiteMoltiplicatore", PlayerPrefs.GetInt("LimiteMoltiplicatore") * 2);

					//sottrai crediti
					PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - Convert.ToInt32(costoInt));
				}

				// The price read here is the value already clamped to at least 10 and converted to
				// an integer earlier in this frame; a duration already at 15 is not sold again.
				if (hit.collider.gameObject.name == "AumentaDurata" && PlayerPrefs.GetInt("Crediti") > Convert.ToSingle(costoInt2) && PlayerPrefs.GetFloat("DurataMoltiplicatore") < 15) {
					
					//suona
					GetComponent<AudioSource>().Play();
					
					//+0.5 durata
					PlayerPrefs.SetFloat ("DurataMoltiplicatore", PlayerPrefs.GetFloat("DurataMoltiplicatore") + 0.5f);
					
					// The half-second is added first and then clamped, so 14.8 ends at 15.
					if(PlayerPrefs.GetFloat("DurataMoltiplicatore") > 15){
						
						PlayerPrefs.SetFloat("DurataMoltiplicatore",15);
						
					}
					
				
					
					//sottrai crediti
					PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti") - Convert.ToInt32(costoInt2));
				}

		}

	}


}
}
