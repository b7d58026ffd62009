/*
 * Makes this sprite follow the grid child that has the same name, matching its x and y but keeping
 * its own z. The copy's tag drives it each frame: "Preso" sets the grid's Sconfitta.parti, and
 * "Possibile" while griglia.primo is false tints it fin, otherwise iniz.
 */
using UnityEngine;

public class SeCopiaPresaPerso : MonoBehaviour
{
    GameObject copia;
    public GrigliaDiGioco griglia;
    public Color iniz, fin;
    // Use this for initialization
    void Start()
    {
        if (copia == null)
        {
            foreach (Transform child in griglia.gameObject.transform)
            {
                if (child.name == gameObject.name)
                    copia = child.gameObject;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(copia.transform.position.x, copia.transform.position.y, transform.position.z);
        if (copia.tag == "Preso") 
        {
            griglia.gameObject.GetComponent<Sconfitta>().parti = true;
        }

        if (copia.tag == "Possibile" && griglia.primo == false)
        {
           
                GetComponent<SpriteRenderer>().color = fin;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = iniz;
        }
    }
}
