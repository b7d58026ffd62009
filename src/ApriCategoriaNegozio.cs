/*
 * Maps a click on one of five objects to a shop scene name and leaves once a delay ends. The first
 * click that hits a match stores the name in livello, plays this object's AudioSource and calls
 * Scambia on every LerpIniziale in the list gathered at Start. Then tempo counts down and the
 * stored scene loads. An empty livello means nothing has been chosen yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ApriCategoriaNegozio : MonoBehaviour
{
    public GameObject bonus, sfide,altro, compra, come;
    public float tempo = 0.5f;
    string livello = string.Empty;
    GameObject[] tutto;
    // Use this for initialization
    void Start()
    {
        tutto = FindObjectsOfType<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {

        // GetMouseButtonDown is true only on the frame the button goes down, and the empty livello
        // check ignores clicks after a choice.
        if (Input.GetMouseButtonDown(0) && livello == string.Empty)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(r, out hit))
            {
                // These checks are separate ifs, so if two fields hold the same object, the later
                // check's scene name wins.
                if (hit.collider.gameObject == bonus)
                {
                    livello = "NegozioBonus";
                }
                if (hit.collider.gameObject == sfide)
                {
                    livello = "NegozioSfondi";
                }
                if (hit.collider.gameObject == altro)
                {
                    livello = "NegozioAltro";
                }
                if (hit.collider.gameObject == compra)
                {
                    livello = "NegozioCompra";
                }
                if (hit.collider.gameObject == come)
                {
                    livello = "NegozioCome";
                }

                // A click that hits none of the five leaves livello empty, so the next click can
                // still choose.
                if (livello != string.Empty)
                {
                    GetComponent<AudioSource>().Play();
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
        if (livello != string.Empty)
        {
            // With the default of 0.5, the scene loads about half a second after the click.
            tempo -= Time.deltaTime;
            if (tempo < 0)
            {
                Application.LoadLevel(livello);
            }
        }
    }
}
