/*
 * Opens one of three settings scenes from a click, after a short delay. A first click that hits
 * profilo, personalizza or temi sets livello to Profilo, Personalizza or ScegliTema. In the same
 * step it calls Scambia on every LerpIniziale in the object list gathered at Start and plays this
 * object's AudioSource. After that, timer counts down each frame and the chosen scene loads once
 * it goes below zero. livello stays empty until a target is hit, so missed clicks can be retried.
 * Once it is set, any later clicks are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ApriImpostazione : MonoBehaviour
{
    public GameObject profilo, personalizza, temi;
    /// <summary>
    /// Filled once at Start, so only objects active at that point take part in Scambia.
    /// </summary>
    GameObject[] tutto;
    public float timer=0.5f;
    /// <summary>
    /// An empty string means no scene has been chosen yet.
    /// </summary>
    string livello = string.Empty;
    // Use this for initialization
    void Start()
    {
        tutto = FindObjectsOfType<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {

        // Only the frame the button goes down counts, and only while no scene is chosen.
        if (Input.GetMouseButtonDown(0) && livello == string.Empty)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(r, out hit))
            {
                // Each branch runs its own Scambia loop and sound. If two fields hold the same
                // object, both of its branches run, so Scambia and the sound happen twice.
                if (hit.collider.gameObject == profilo)
                {
                    livello = "Profilo";
                    for (int a = 0; a < tutto.Length; a++)
                    {

                        if (tutto[a].GetComponent<LerpIniziale>() != null)
                        {

                            tutto[a].GetComponent<LerpIniziale>().Scambia();
                        }

                    }
                    GetComponent<AudioSource>().Play();
                }
                 if (hit.collider.gameObject == personalizza)
                {
                    livello = "Personalizza";
                    for (int a = 0; a < tutto.Length; a++)
                    {

                        if (tutto[a].GetComponent<LerpIniziale>() != null)
                        {

                            tutto[a].GetComponent<LerpIniziale>().Scambia();
                        }

                    }
                    GetComponent<AudioSource>().Play();
                }
                if (hit.collider.gameObject == temi)
                {
                    livello = "ScegliTema";
                    for (int a = 0; a < tutto.Length; a++)
                    {

                        if (tutto[a].GetComponent<LerpIniziale>() != null)
                        {

                            tutto[a].GetComponent<LerpIniziale>().Scambia();
                        }

                    }
                    GetComponent<AudioSource>().Play();
                }
            }
        }
        if (livello != string.Empty)
        {
            // Counts down only once a scene is chosen. With the default of 0.5, the load happens
            // about half a second after the click.
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                Application.LoadLevel(livello);
            }
        }
    }
}
