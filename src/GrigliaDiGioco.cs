using UnityEngine;

/// <summary>
/// The board of the game in progress: score, moves, multiplier and timers, one durata per cell and
/// the sprites a cell can show. A new game starts with multiplier 1 and no move made (primo).
/// </summary>
public class GrigliaDiGioco : MonoBehaviour {

	//punti e mosse
	public long punti;
	public int mosse;
	public float tempo;

	//moltiplicatore
	public int moltiplicatore = 1;
	public float timerMoltiplicatore;
	public bool scendiTimer;

	//carro
	public int mosseCarro;
	public int copiaMosseCarro;
	public float distanzaO;
	public float distanzaXY;

	//nessuna mossa ancora fatta
	public bool primo = true;

	// One entry per cell, indexed by the cell's name "0", "1", ...
	public int[] durata;

	//sprite delle caselle
	public Sprite spriteCol;
	public Sprite spriteRiga;
	public Sprite spriteMolti;
	public Sprite spriteBase;
	public Sprite spriteNuke;
	public Sprite spriteMeno;
	public Sprite spriteCarro;
	public Sprite spriteQuad;
	public Sprite spriteQuattro;
	public Sprite spriteOtto;
	public Sprite spriteBacchetta;

	// A board that starts resumes the saved game through SalvaGriglia, when it has one.
	void Start () {
		if (GetComponent<SalvaGriglia>() != null) {
			GetComponent<SalvaGriglia>().StartA();
		}
	}
}
