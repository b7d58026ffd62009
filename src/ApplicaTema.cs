/*
 * Turns a held left click on one of two objects into a single theme choice, then leaves for
 * MenuIniziale once a countdown ends. Hitting si starts the main camera's colour lerp toward a
 * near-black colour and stores "Scuro" under "TemaAttivato" in PlayerPrefs. Hitting either object
 * calls Scambia on every LerpIniziale in the object list gathered at Start, then starts the attesa
 * countdown.
 */
using UnityEngine;

public class ApplicaTema : MonoBehaviour
{
    public GameObject si;
    public GameObject no;
    /// <summary>
    /// Set by the first hit on si or no and never cleared, so only that first choice counts.
    /// </summary>
    bool preso;
    public float attesa;
    GameObject[] tutto;
    // Use this for initialization
    void Start()
    {
        // Active objects that exist at Start; objects created later are never passed to Scambia.
        tutto = FindObjectsOfType<GameObject>();

    }

    // Update is called once per frame
    void Update()
    {
        // GetMouseButton stays true while the button is held, so preso is what stops the choice
        // from repeating every frame.
        if (Input.GetMouseButton(0) && !preso)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(r, out hit))
            {
                if (hit.collider.gameObject == si)
                {
                    preso = true;
                    Camera.main.GetComponent<LerpInizialeColoreCamera>().coloreFinale = new Color(0.039f, 0.039f, 0.039f);
                    Camera.main.GetComponent<LerpInizialeColoreCamera>().velocitas = 0.5f;
                    Camera.main.GetComponent<LerpInizialeColoreCamera>().t = 0;
                    PlayerPrefs.SetString("TemaAttivato", "Scuro");
                    for (int a = 0; a < tutto.Length; a++)
                    {

                        if (tutto[a].GetComponent<LerpIniziale>() != null)
                        {

                            tutto[a].GetComponent<LerpIniziale>().Scambia();
                        }

                    }
                }
                if (hit.collider.gameObject == no)
                {
                    preso = true;
                    for (int a = 0; a < tutto.Length; a++)
                    {

                        if (tutto[a].GetComponent<LerpIniziale>() != null)
                        {

                            tutto[a].GetComponent<LerpIniziale>().Scambia();
                        }

                    }
                }
            }
        }
        if (preso)
        {
            // For example, with attesa 1 the menu loads about one second after the hit.
            attesa -= Time.deltaTime;
        }
        if(attesa < 0)
        {
            Application.LoadLevel("MenuIniziale");
        }
    }
}
