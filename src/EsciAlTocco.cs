/*
 * Plays a "pop out" effect: a tap on this object (or a call to Forza with a given object) destroys
 * earlier clones tagged "Instance" and clones this object over the target. The clone copies the
 * target's colour, world scale and rotation. Update then grows the clone toward scalaFinale and
 * fades it to coloreFin at a speed that rises each frame. copia, preso, velocita and scalaFinale
 * are shared by both triggers, so each new trigger replaces the running effect.
 */
using UnityEngine;

public class EsciAlTocco : MonoBehaviour {
    /// <summary>
    /// Set by either trigger and never cleared; the animation runs while copia still exists.
    /// </summary>
    private bool preso;
    private GameObject copia;
    /// <summary>
    /// velocita rises by aumentoVel per second during an effect; copiaVel keeps the starting value
    /// from Start, so every trigger restarts at the same speed.
    /// </summary>
    public float velocita,aumentoVel,copiaVel;
    /// <summary>
    /// Applied to x and y only; z keeps the original scale.
    /// </summary>
    public float coefficienteScala=1.5f;
    private Vector3 scalaFinale;
    /// <summary>
    /// esci gates tap detection; eenabled gates the clone creation after a tap.
    /// </summary>
    public bool esci=true,eenabled=true;
    public Color coloreFin;
    public bool senzaFigli;
    /// <summary>
    /// Looked up by name in Start; it must exist when singoloNegozio2 is set.
    /// </summary>
    private GameObject script;
    public bool singoloNegozio,singoloNegozio2;
    // Use this for initialization
    void Start () {
        script=GameObject.Find("Script");
        copiaVel = velocita;
    }

    /// <summary>
    /// Same effect as a tap, but the position, scale, rotation and colour come from the passed
    /// object rather than from the ray hit. The clone is still of this object.
    /// </summary>
    public void Forza(GameObject hit) { //Per forzarlo
        GameObject[] istanze = GameObject.FindGameObjectsWithTag("Instance");
            for (int i = 0; i < istanze.Length; i++)
	        {
			  // Destroy takes effect at the end of the frame, and this list is gathered before the
			  // new clone is tagged, so the clone made below is not removed.
			  Destroy(istanze[i]); //Cancelliamo tutte quelle che poi verranno istanziate a breve. 
	        }

        velocita = copiaVel; //Copia della velocità
        copia = null;
        preso = true;
        // The clone carries copies of all components, this script included, which is why the tag
        // and collider are adjusted right after.
        copia = (GameObject)Instantiate(gameObject);
        
                //Nasconde le immagini di background se la scena è MenuNegozio
                if (senzaFigli)
                {
                    foreach (Transform child in copia.transform)
                        {
                            Destroy(child.gameObject);
                        }
                }
        copia.tag = "Instance";
        // The clone's own LerpIniziale is turned off before it first updates, so it has no
        // transition of its own.
        if (copia.GetComponent<LerpIniziale>()!=null)
        copia.GetComponent<LerpIniziale>().enabled=false;
        // As on a tap, the clone's collider is off so later taps reach the original.
        if (copia.GetComponent<BoxCollider>()!=null)
        copia.GetComponent<BoxCollider>().enabled=false;
        if (copia.GetComponent<SpriteRenderer>()!=null)
            copia.GetComponent<SpriteRenderer>().color = hit.gameObject.GetComponent<SpriteRenderer>().color;
        if (copia.GetComponent<TextMesh>() != null)
            copia.GetComponent<TextMesh>().color = hit.gameObject.GetComponent<TextMesh>().color;
        copia.transform.position = hit.gameObject.transform.position;
        //Separiamo il figlio dal blocco e istanziamo
        Transform genitore; 
        // Setting parent keeps the world transform, so while hit is detached its localScale holds
        // its world scale. The parentless clone copies that scale, and reattaching restores hit's
        // original local values.
        genitore = hit.transform.parent;
        hit.transform.parent = null;
        copia.transform.localScale = hit.gameObject.transform.localScale;
        //e lo rimettiamo anche con le nuove istanziazioni (che verranno sovrascritte se si preme)
        hit.transform.parent = genitore;

        copia.transform.rotation = hit.gameObject.transform.rotation;
        // For a copied scale of (2,2,1) and coefficienteScala 1.5, the target is (3,3,1).
        scalaFinale = new Vector3(copia.transform.localScale.x * coefficienteScala, copia.transform.localScale.y * coefficienteScala, copia.transform.localScale.z);



    }
	
	// Update is called once per frame
	public void Update () {
	
        if (Input.GetMouseButtonDown(0) && esci)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject==gameObject){

                // The shop purchase call runs before the effect and even when eenabled is false.
                if (singoloNegozio2)
                {
                    script.GetComponent<AcquistaBonus>().Click();
                }
                

                        if (eenabled){
                            GameObject[] istanze = GameObject.FindGameObjectsWithTag("Instance");
                            for (int i = 0; i < istanze.Length; i++)
                            {
                                Destroy(istanze[i]); //Cancelliamo tutte quelle che poi verranno istanziate a breve.
                            }

                            velocita = copiaVel; //Copia della velocità
                            copia = null;
                            preso = true;
                            copia = (GameObject)Instantiate(gameObject);

                            //Nasconde le immagini di background se la scena è MenuNegozio
                            if (senzaFigli)
                            {
                                foreach (Transform child in copia.transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }
                            copia.tag = "Instance";
                            if (copia.GetComponent<LerpIniziale>() != null)
                                copia.GetComponent<LerpIniziale>().enabled = false;
                            if (copia.GetComponent<SpriteRenderer>() != null)
                                copia.GetComponent<SpriteRenderer>().color = hit.collider.gameObject.GetComponent<SpriteRenderer>().color;
                            if (copia.GetComponent<TextMesh>() != null)
                                copia.GetComponent<TextMesh>().color = hit.collider.gameObject.GetComponent<TextMesh>().color;
                            copia.transform.position = hit.collider.gameObject.transform.position;
                            //Separiamo il figlio dal blocco e istanziamo
                            Transform genitore;
                            genitore = hit.collider.transform.parent;
                            hit.collider.transform.parent = null;
                            copia.transform.localScale = hit.collider.gameObject.transform.localScale;
                            //e lo rimettiamo anche con le nuove istanziazioni (che verranno sovrascritte se si preme)
                            hit.collider.transform.parent = genitore;

                            copia.transform.rotation = hit.collider.gameObject.transform.rotation;

                            // Unlike Forza, this path has no null check, so this object needs a
                            // BoxCollider for a tap to work.
                            copia.GetComponent<BoxCollider>().enabled = false;
                            scalaFinale = new Vector3(copia.transform.localScale.x * coefficienteScala, copia.transform.localScale.y * coefficienteScala, copia.transform.localScale.z);
                        }
                    }
        }

        if (preso && copia!=null)
        {
            // The lerp factor is deltaTime*velocita; with velocita 5 at 60 fps it is about 0.083,
            // closing about 8% of the remaining gap per frame. Once the factor reaches 1 the clone
            // snaps to the target.
            copia.transform.localScale = Vector3.Lerp(copia.transform.localScale, scalaFinale, Time.deltaTime * velocita);
            if (copia.GetComponent<SpriteRenderer>() != null)
                copia.GetComponent<SpriteRenderer>().color = Color.Lerp(copia.GetComponent<SpriteRenderer>().color, coloreFin, Time.deltaTime * velocita);
            if (copia.GetComponent<TextMesh>() != null)
                copia.GetComponent<TextMesh>().color = Color.Lerp(copia.GetComponent<TextMesh>().color, coloreFin, Time.deltaTime * velocita);
            // With aumentoVel 10, velocita gains 10 per second, so the effect speeds up until the
            // next trigger resets it.
            velocita += Time.deltaTime * aumentoVel; //Aumenta velocità.

        }

	}
}
