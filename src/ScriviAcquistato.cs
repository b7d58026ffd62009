using UnityEngine;

public class ScriviAcquistato : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Purchases are stored as an int keyed by the grandparent object's name; any non-zero
        // value counts as bought.
        if (PlayerPrefs.GetInt(transform.parent.parent.name) != 0)
        {
            GetComponent<Multilingua>().italiano = "Acquistato";
            GetComponent<Multilingua>().inglese = "Purchased";
            // Start is called again by hand so the label picks up the new text; this runs every
            // frame once bought.
            GetComponent<Multilingua>().Start();
        }
    }
}
