/*
 * At scene start, draws between 3 and 10 random bonuses, each of one of five kinds, and adds each
 * kind's tally to its PlayerPrefs counter; no BonusGun is given here.
 */
using UnityEngine;

public class FaiUscireBonus : MonoBehaviour {
	private float timerIniziale = 1.0f;
	public float timerOgniRiga = 0.5f;
	private float timerOgniCopia;
	private int numScritto;
	private int bo4x;
	private int boMa;
	private int boTa;
	private int boDi;
	private int boBo;

	// Use this for initialization
	void Start () {
		timerOgniCopia = timerOgniRiga;
		// Random.Range excludes its upper bound: 11 yields 3 to 10 draws, and 5 below yields the
		// kinds 0 to 4.
		int num = Random.Range (3,11);
		for (int i = 0; i < num; i++) {
			int r = Random.Range (0, 5);
			if (r == 0) {
				bo4x++;
			}
			if (r == 1) {
				boMa++;
			}
			if (r == 2) {
				boTa++;
			}
			if (r == 3) {
				boDi++;
			}
			if (r == 4) {
				boBo++;
			}
		}
		PlayerPrefs.SetInt ("Bonus4x",PlayerPrefs.GetInt("Bonus4x")+bo4x);
		PlayerPrefs.SetInt ("BonusMagnete",PlayerPrefs.GetInt("BonusMagnete")+boMa);
		PlayerPrefs.SetInt ("BonusTarget",PlayerPrefs.GetInt("BonusTarget")+boTa);
		PlayerPrefs.SetInt ("BonusDito",PlayerPrefs.GetInt("BonusDito")+boDi);
		PlayerPrefs.SetInt ("BonusBox",PlayerPrefs.GetInt("BonusBox")+boBo);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
