/*
 * Deals a random layout of bonus cards at scene start. Start clones between 3 and 9 cards from six
 * template objects and gives each card's LerpIniziale a target position, a starting point off to
 * the left and a delay. Every card adds one to the PlayerPrefs counter of its kind, and
 * GestisciLerp.Awake is run again after each clone. Once all cards exist, the templates are
 * switched off.
 */
using UnityEngine;

public class FaiScendereSchede : MonoBehaviour {
	public GameObject scheda4x;
	public GameObject schedaMagnete;
	public GameObject schedaTarget;
	public GameObject schedaBox;
	public GameObject schedaDito;
	public GameObject schedaGun;
	/// <summary>
	/// Horizontal spacing between cards in a row; aumentoIpsilon is the vertical offset of the
	/// second row.
	/// </summary>
	public float aumentoY;
	public float aumentoIpsilon;
	public float attesa;
	/// <summary>
	/// Zero for the first five cards and aumentoIpsilon from the sixth on, which moves those cards
	/// into a second row.
	/// </summary>
	private float aumentoYY;
	/// <summary>
	/// Working copy of aumentoY; each branch scales it to the card's column and resets it to
	/// aumentoY after use.
	/// </summary>
	private float copiaAumento;
	private float copiaAttesa;
	private int bo4x;
	private int boMa;
	private int boTa;
	private int boDi;
	private int boBo;
	private int boGu;
	private GameObject[] schede;
	public bool abbassato;

	// Use this for initialization
	void Start () {
		copiaAumento = aumentoY;
		copiaAttesa = attesa;
		// Integer Random.Range excludes its upper bound, so 3 to 9 cards are dealt; r below
		// likewise picks one of six kinds, 0 to 5.
		int num = Random.Range (3,10);
		schede = new GameObject[num];
		for (int i = 0; i < num; i++) {
			if (i > 4) {
				aumentoYY = aumentoIpsilon;
			}
			attesa = copiaAttesa;
			// Delays grow with the index: with attesa 0.2, the cards wait 0.2, 0.4, 0.6 and so on,
			// so they arrive one after another.
			attesa *= (i + 1);
			int r = Random.Range (0, 6);
			if (r == 0) {
				// Column offset: 0 for card 0, aumentoY*i for cards 1 to 4, and aumentoY*(i-5)
				// from card 5 on. With aumentoY 1.5, card 3 gets 4.5, and card 7 gets 3.0 in the
				// second row.
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						// abbassato is public and turns true when the first card of the second row
						// is placed.
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				bo4x++;
				// Each dealt card adds one to the stored count of its kind; FaiUscireBonus raises
				// the same keys.
				PlayerPrefs.SetInt ("Bonus4x",PlayerPrefs.GetInt("Bonus4x")+1);
				schede [i] = (GameObject)Instantiate (scheda4x);
				// The offsets are added to the target position the clone copied from its template;
				// z = -i gives each card its own depth.
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				// The starting point and the current position share the target's y and z but sit
				// at x -4.5, so the card slides sideways into place.
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				copiaAumento = aumentoY;
			}
			if (r == 1) {
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				boMa++;
				PlayerPrefs.SetInt ("BonusMagnete",PlayerPrefs.GetInt("BonusMagnete")+1);
				schede [i] = (GameObject)Instantiate (schedaMagnete);
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				copiaAumento = aumentoY;
			}
			if (r == 2) {
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				boTa++;
				PlayerPrefs.SetInt ("BonusTarget",PlayerPrefs.GetInt("BonusTarget")+1);
				schede [i] = (GameObject)Instantiate (schedaTarget);
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				copiaAumento = aumentoY;
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
			}
			if (r == 3) {
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				schede [i] = (GameObject)Instantiate (schedaDito);
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				copiaAumento = aumentoY;
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				PlayerPrefs.SetInt ("BonusDito",PlayerPrefs.GetInt("BonusDito")+1);
				boDi++;
			}
			if (r == 4) {
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				schede [i] = (GameObject)Instantiate (schedaBox);
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				copiaAumento = aumentoY;
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				boBo++;
				PlayerPrefs.SetInt("BonusBox",PlayerPrefs.GetInt("BonusBox")+1);
			}
			if (r == 5) {
				if (i > 0) {
					if (i < 5) {
						copiaAumento *= i;
					} else {
						if (!abbassato) {
							abbassato = true;
							copiaAumento = aumentoY;
						}
						copiaAumento *= (i - 5);
					}
				} else {
					copiaAumento *= 0;
				}
				schede [i] = (GameObject)Instantiate (schedaGun);
				schede [i].GetComponent<LerpIniziale>().posFinale = new Vector3(schede [i].GetComponent<LerpIniziale>().posFinale.x+copiaAumento,schede [i].GetComponent<LerpIniziale>().posFinale.y+aumentoYY,-i);
				copiaAumento = aumentoY;
				schede [i].GetComponent<LerpIniziale>().posIniziale = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].transform.position = new Vector3 (-4.5f, schede [i].GetComponent<LerpIniziale>().posFinale.y, -i);
				schede [i].GetComponent<LerpIniziale> ().attesa = attesa;
				schede [i].GetComponent<LerpIniziale> ().evita = false;
				boGu++;
				PlayerPrefs.SetInt("BonusGun",PlayerPrefs.GetInt("BonusGun")+1);
			}
			// Run again after each clone, once the new card is already in the scene.
			GetComponent<GestisciLerp> ().Awake ();
		}
		// The templates are switched off only after the loop, because a clone takes its template's
		// active state when it is instantiated; switching them off earlier would produce inactive
		// cards.
		schedaTarget.SetActive (false);
		schedaMagnete.SetActive (false);
		schedaDito.SetActive (false);
		schedaBox.SetActive (false);
		scheda4x.SetActive (false);
		schedaGun.SetActive (false);
	}

}
