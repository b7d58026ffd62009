/*
 * When this object is tapped, calls Scambia on the LerpIniziale of every object in the scene, then
 * loads "MenuIniziale" about 0.6 seconds later.
 */
using UnityEngine;

public class EsciDalTutorial : MonoBehaviour {

    /// <summary>
    /// 0.6 works as an exact "not started" marker: nothing counts down while timer equals it.
    /// </summary>
    private float timer=0.6f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
            {
                GameObject[] objects=FindObjectsOfType<GameObject>();
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].GetComponent<LerpIniziale>() != null)
                    {
                        objects[i].GetComponent<LerpIniziale>().Scambia();
                    }
                }
                // Moving just below 0.6 starts the countdown, which passes 0 after about 0.6
                // seconds.
                timer = 0.599f;
            }
        }
        if (timer != 0.6f)
        {
            timer -= Time.deltaTime;
        }
        if (timer < 0)
        {
            Application.LoadLevel("MenuIniziale");
        }

    }
}
