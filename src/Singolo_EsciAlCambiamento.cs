/*
 * Animates a TextMesh whenever its text changes. The text grows toward scalaF, moves toward posF
 * and fades out, then snaps back to scalaI and posI at zero alpha until the next change.
 * ultimoTesto holds the text the last animation finished on, and testoInCorso the text being
 * animated.
 */
using UnityEngine;

public class Singolo_EsciAlCambiamento : MonoBehaviour
{
    string ultimoTesto, testoInCorso;
    public float velocita;
    public Vector3 scalaF;
    public Vector3 posF;
    public GameObject griglia;
    public Vector3 scalaI, posI;
    float copiaV;

    // Use this for initialization
    public void Start()
    {
        // Falls back to the object named "Griglia". Without one, ultimoTesto stays null and the
        // first text counts as a change.
        if (griglia == null)
        {
            griglia = GameObject.Find("Griglia");
        }

        scalaI = transform.localScale;

        // Seeds ultimoTesto with the grid's current multiplier label so the first frame does not
        // animate the initial text.
        if (griglia!=null)
            ultimoTesto = "x" + griglia.GetComponent<GrigliaDiGioco>().moltiplicatore.ToString();

        copiaV = velocita;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<TextMesh>().color.a <= 0.01f)
            GetComponent<Renderer>().enabled = false;
        else
            GetComponent<Renderer>().enabled = true;


        // A text change in the middle of an animation restarts it: scale, position, speed and full
        // alpha are restored before this frame's animation step below.
        if (GetComponent<TextMesh>().text != testoInCorso && transform.localScale!=scalaI)
        {
            transform.localScale = scalaI;
            transform.position = posI;
            velocita = copiaV;
            GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b, 1);
            GetComponent<Renderer>().enabled = true;
        }

        if (GetComponent<TextMesh>().text != ultimoTesto)
        {
            if (!(this.GetComponent<Renderer>().enabled))
            {
                GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b, 1);
                GetComponent<Renderer>().enabled = true;
            }

            testoInCorso = GetComponent<TextMesh>().text;

            if (GetComponent<LerpIniziale>()!=null)
                GetComponent<LerpIniziale>().enabled = false;

            // The lerp factor is deltaTime times velocita. For example, 0.02 s at speed 5 moves
            // 10% of the way and fades alpha from 1 to 0.9.
            transform.localScale = Vector3.Lerp(transform.localScale, scalaF, Time.deltaTime * velocita);
            transform.position = Vector3.Lerp(transform.position, posF, Time.deltaTime*velocita);
            GetComponent<TextMesh>().color = Color.Lerp(GetComponent<TextMesh>().color, new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b, 0f),Time.deltaTime*velocita);

            // Below 0.03 alpha the fade counts as finished; ultimoTesto takes the new text so the
            // animation stops until the next change.
            if (GetComponent<TextMesh>().color.a < 0.03f)
            {
                transform.localScale = scalaI;
                GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b, 0f);
                ultimoTesto = GetComponent<TextMesh>().text;
                velocita = copiaV;                
                transform.position = posI;
            }
            // Speed grows by deltaTime times itself each frame, so the effect accelerates; at 0.02
            // s it rises from 5 to 5.1.
            velocita += Time.deltaTime * velocita;
        }
    }
}
