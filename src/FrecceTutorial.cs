/*
 * Moves a group of child sprites by fading them out, jumping to a new position and fading them
 * back in. The cycle runs while tempPos differs from pos, and it begins once diminuisci is true.
 * The fade-out ends with a jump to tempPos, then aumenta fades the sprites up to alpha 0.45. After
 * that, pos takes tempPos and nothing happens until tempPos changes again.
 */
using UnityEngine;

public class FrecceTutorial : MonoBehaviour {
	public Vector3 pos;
	public Vector3 tempPos;
	public float velocita;
	public bool diminuisci;
	public bool aumenta;
	private float copiaVel;
	GameObject[] todo;

	// Use this for initialization
	void Start () {
		copiaVel = velocita;
		todo = new GameObject[transform.childCount];
		int i = 0;
		foreach (Transform child in transform){
			todo [i] = child.gameObject;
			i++;
		}
		pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (tempPos != pos) {
			if (diminuisci) {
				for (int i = 0; i < todo.Length; i++) {
					todo [i].GetComponent<SpriteRenderer> ().color = Color.Lerp (todo [i].GetComponent<SpriteRenderer> ().color, new Color (todo [i].GetComponent<SpriteRenderer> ().color.r, todo [i].GetComponent<SpriteRenderer> ().color.g, todo [i].GetComponent<SpriteRenderer> ().color.b, 0), Time.deltaTime * velocita);
				}
				// The sprites lerp toward the target by deltaTime*velocita while velocita keeps
				// growing, so each fade speeds up until it ends.
				velocita += Time.deltaTime;
				// Lerp only approaches its target, so the fades end at 0.1 and 0.4 rather than at
				// 0 and 0.45.
				if (todo [0].GetComponent<SpriteRenderer> ().color.a < 0.1) {
					diminuisci = false;
					aumenta = true;
					transform.position = tempPos;
					velocita = copiaVel;
				}
			}
			if (aumenta) {
				for (int i = 0; i < todo.Length; i++) {
					todo [i].GetComponent<SpriteRenderer> ().color = Color.Lerp (todo [i].GetComponent<SpriteRenderer> ().color, new Color (todo [i].GetComponent<SpriteRenderer> ().color.r, todo [i].GetComponent<SpriteRenderer> ().color.g, todo [i].GetComponent<SpriteRenderer> ().color.b, 0.45f), Time.deltaTime * velocita);
				}
				velocita += Time.deltaTime;
				if (todo [0].GetComponent<SpriteRenderer> ().color.a > 0.4) {
					velocita = copiaVel;
					diminuisci = false;
					aumenta = false;
					pos = tempPos;
				}
			}
		}
	}
}
