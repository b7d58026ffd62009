using UnityEngine;

/// <summary>
/// When tapped, clones this object and makes the clone grow and fade to coloreFin, accelerating
/// over time.
/// </summary>
public class EsciAlTocco : MonoBehaviour {
    private bool preso;
    private GameObject temp;
    public float velocita,aumentoVel,copiaVel;
    public float coefficienteScala=1.5f;
    private Vector3 scalaFinale;
    public bool esci=true,eenabled=true;
    public Color coloreFin;
    public bool senzaFigli;
    private GameObject script;
    public bool singoloNegozio,singoloNegozio2;
    // Use this for initialization
    void Start () {
        script=GameObject.Find("Script");
        copiaVel = velocita;
    }

    /// <summary>
    /// Plays the same clone effect without a tap, copying the look of the given object.
    /// </summary>
    public void Forza(GameObject hit) { //Per forzarlo
        GameObject[] p1Lasers = GameObject.FindGameObjectsWithTag("Instance");
            for (int i = 0; i < p1Lasers.Length; i++)
	        {
			  // Earlier clones are removed so only one effect is alive at a time.
			  Destroy(p1Lasers[i]); //Cancelliamo tutte quelle che poi verranno istanziate a breve. 
	        }

        // Restores the starting speed, since Update increases velocita while an effect runs.
        velocita = copiaVel; //Copia della velocità
        temp = null;
        preso = true;
        // Cloning this object also clones this script; the clone is tagged Instance and is removed
        // by the next effect.
        temp = (GameObject)Instantiate(gameObject);
        
                //Nasconde le immagini di background se la scena è MenuNegozio
                if (senzaFigli)
                {
                    foreach (Transform child in temp.transform)
                        {
                            Destroy(child.gameObject);
                        }
                }
        temp.tag = "Instance";
        if (temp.GetComponent<LerpIniziale>()!=null)
        temp.GetComponent<LerpIniziale>().enabled=false;
        // As on a tap, the clone's collider is off so later taps reach the original.
        if (temp.GetComponent<BoxCollider>()!=null)
        temp.GetComponent<BoxCollider>().enabled=false;
        if (temp.GetComponent<SpriteRenderer>()!=null)
            temp.GetComponent<SpriteRenderer>().color = hit.gameObject.GetComponent<SpriteRenderer>().color;
        if (temp.GetComponent<TextMesh>() != null)
            temp.GetComponent<TextMesh>().color = hit.gameObject.GetComponent<TextMesh>().color;
        temp.transform.position = hit.gameObject.transform.position;
        //Separiamo il figlio dal blocco e istanziamo
        Transform genitore; 
        genitore = hit.transform.parent;
        // Detached so localScale equals its world scale, then reattached to the same parent.
        hit.transform.parent = null;
        temp.transform.localScale = hit.gameObject.transform.localScale;
        //e lo rimettiamo anche con le nuove istanziazioni (che verranno sovrascritte se si preme)
        hit.transform.parent = genitore;

        temp.transform.rotation = hit.gameObject.transform.rotation;
        // Only x and y grow, e.g. scale (1, 1, 1) with coefficient 1.5 targets (1.5, 1.5, 1).
        scalaFinale = new Vector3(temp.transform.localScale.x * coefficienteScala, temp.transform.localScale.y * coefficienteScala, temp.transform.localScale.z);



    }
	
	// Update is called once per frame
	public void Update () {
	
        if (Input.GetMouseButtonDown(0) && esci)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject==gameObject){

                if (singoloNegozio2)
                {
                    // Needs an object named Script with AcquistaBonus present in the scene.
                    script.GetComponent<AcquistaBonus>().Click();
                }
                

                        if (eenabled){
                            GameObject[] laserPlayer1s = GameObject.FindGameObjectsWithTag("Instance");
                            for (int i = 0; i < laserPlayer1s.Length; i++)
                            {
                                Destroy(laserPlayer1s[i]); //Cancelliamo tutte quelle che poi verranno istanziate a breve.
                            }

                            velocita = copiaVel; //Copia della velocità
                            temp = null;
                            preso = true;
                            temp = (GameObject)Instantiate(gameObject);

                            //Nasconde le immagini di background se la scena è MenuNegozio
                            if (senzaFigli)
                            {
                                foreach (Transform child in temp.transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }
                            temp.tag = "Instance";
                            if (temp.GetComponent<LerpIniziale>() != null)
                                temp.GetComponent<LerpIniziale>().enabled = false;
                            if (temp.GetComponent<SpriteRenderer>() != null)
                                temp.GetComponent<SpriteRenderer>().color = hit.collider.gameObject.GetComponent<SpriteRenderer>().color;
                            if (temp.GetComponent<TextMesh>() != null)
                                temp.GetComponent<TextMesh>().color = hit.collider.gameObject.GetComponent<TextMesh>().color;
                            temp.transform.position = hit.collider.gameObject.transform.position;
                            //Separiamo il figlio dal blocco e istanziamo
                            Transform genitore;
                            genitore = hit.collider.transform.parent;
                            hit.collider.transform.parent = null;
                            temp.transform.localScale = hit.collider.gameObject.transform.localScale;
                            //e lo rimettiamo anche con le nuove istanziazioni (che verranno sovrascritte se si preme)
                            hit.collider.transform.parent = genitore;

                            temp.transform.rotation = hit.collider.gameObject.transform.rotation;

                            // The clone's collider is turned off so later raycasts hit the
                            // original, not the clone; the clone needs a BoxCollider.
                            temp.GetComponent<BoxCollider>().enabled = false;
                            scalaFinale = new Vector3(temp.transform.localScale.x * coefficienteScala, temp.transform.localScale.y * coefficienteScala, temp.transform.localScale.z);
                        }
                    }
        }

        if (preso && temp!=null)
        {
            // The Lerp factor grows with velocita, so the clone closes in on its target faster
            // every frame.
            temp.transform.localScale = Vector3.Lerp(temp.transform.localScale, scalaFinale, Time.deltaTime * velocita);
            if (temp.GetComponent<SpriteRenderer>() != null)
                temp.GetComponent<SpriteRenderer>().color = Color.Lerp(temp.GetComponent<SpriteRenderer>().color, coloreFin, Time.deltaTime * velocita);
            if (temp.GetComponent<TextMesh>() != null)
                temp.GetComponent<TextMesh>().color = Color.Lerp(temp.GetComponent<TextMesh>().color, coloreFin, Time.deltaTime * velocita);
            velocita += Time.deltaTime * aumentoVel; //Aumenta velocità.

        }

	}
}
