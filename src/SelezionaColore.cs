/*
 * Lets the player pick two colours for normal mode and two for timed mode by clicking swatches. A
 * click moves the matching tick mark beside the swatch and saves to PlayerPrefs the tick position,
 * the swatch's LerpIniziale.coloreFinale as R, G and B floats, and a Cambiato flag. Start puts the
 * ticks back from the saved positions.
 */
using UnityEngine;

public class SelezionaColore : MonoBehaviour
{
    public GameObject tick1, tick2, tick1T, tick2T;
    // Use this for initialization
    void Start()
    {
        // A stored y of 0, which GetFloat also returns for a missing key, counts as no saved
        // choice, so the ticks keep their scene positions.
        if (PlayerPrefs.GetFloat("yTick1") != 0)
        {
            // Normal-mode ticks get z = 0, timed-mode ticks z = -1, as where they are placed.
            tick1.transform.position = new Vector3(PlayerPrefs.GetFloat("xTick1"), PlayerPrefs.GetFloat("yTick1"));
            tick2.transform.position = new Vector3(PlayerPrefs.GetFloat("xTick2"), PlayerPrefs.GetFloat("yTick2"));
        }

        if (PlayerPrefs.GetFloat("yTick1T") != 0)
        {
            tick1T.transform.position = new Vector3(PlayerPrefs.GetFloat("xTick1T"), PlayerPrefs.GetFloat("yTick1T"), -1);
            tick2T.transform.position = new Vector3(PlayerPrefs.GetFloat("xTick2T"), PlayerPrefs.GetFloat("yTick2T"), -1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Physics.Raycast only hits 3D colliders, so each swatch needs one for its tag to be
            // read.
            if (Physics.Raycast(ray, out hit))
            {
                // The tag picks which set of keys is written: no suffix for normal mode and "T"
                // for timed mode. Each branch places the tick 0.07 units right of the swatch
                // centre; a swatch at (1.2, -0.5) puts it at (1.27, -0.5).
                if (hit.collider.gameObject.tag == "ColorePresi")
                {
                    tick1.transform.position = new Vector3(hit.collider.gameObject.transform.position.x + 0.07f, hit.collider.gameObject.transform.position.y);
                    PlayerPrefs.SetFloat("xTick1", tick1.transform.position.x);
                    PlayerPrefs.SetFloat("yTick1", tick1.transform.position.y);
                    // Saves coloreFinale from the swatch's LerpIniziale, not the colour the swatch
                    // currently draws.
                    PlayerPrefs.SetFloat("ColorePresiR", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.r);
                    PlayerPrefs.SetFloat("ColorePresiG", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.g);
                    // Setting the flag to 1 records that a colour for this slot has been saved.
                    PlayerPrefs.SetInt("CambiatoPresi", 1);
                    PlayerPrefs.SetFloat("ColorePresiB", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.b);
                }
                if (hit.collider.gameObject.tag == "ColorePossibili")
                {
                    tick2.transform.position = new Vector3(hit.collider.gameObject.transform.position.x + 0.07f, hit.collider.gameObject.transform.position.y);
                    PlayerPrefs.SetFloat("xTick2", tick2.transform.position.x);
                    PlayerPrefs.SetFloat("yTick2", tick2.transform.position.y);
                    PlayerPrefs.SetFloat("ColorePossibiliR", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.r);
                    PlayerPrefs.SetFloat("ColorePossibiliG", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.g);
                    PlayerPrefs.SetFloat("ColorePossibiliB", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.b);
                    PlayerPrefs.SetInt("CambiatoPossibili", 1);
                }

                if (hit.collider.gameObject.tag == "ColorePresiTEMPO")
                {
                    tick1T.transform.position = new Vector3(hit.collider.gameObject.transform.position.x + 0.07f, hit.collider.gameObject.transform.position.y, -1);
                    PlayerPrefs.SetFloat("xTick1T", tick1T.transform.position.x);
                    PlayerPrefs.SetFloat("yTick1T", tick1T.transform.position.y);
                    PlayerPrefs.SetFloat("ColorePresiRT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.r);
                    PlayerPrefs.SetFloat("ColorePresiGT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.g);
                    PlayerPrefs.SetInt("CambiatoPresiT", 1);
                    PlayerPrefs.SetFloat("ColorePresiBT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.b);
                }
                if (hit.collider.gameObject.tag == "ColorePossibiliTEMPO")
                {
                    tick2T.transform.position = new Vector3(hit.collider.gameObject.transform.position.x + 0.07f, hit.collider.gameObject.transform.position.y, -1);
                    PlayerPrefs.SetFloat("xTick2T", tick2T.transform.position.x);
                    PlayerPrefs.SetFloat("yTick2T", tick2T.transform.position.y);
                    PlayerPrefs.SetFloat("ColorePossibiliRT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.r);
                    PlayerPrefs.SetFloat("ColorePossibiliGT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.g);
                    PlayerPrefs.SetFloat("ColorePossibiliBT", hit.collider.gameObject.GetComponent<LerpIniziale>().coloreFinale.b);
                    PlayerPrefs.SetInt("CambiatoPossibiliT", 1);
                }
            }
        }
    }
}
