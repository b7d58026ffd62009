/*
 * At start, sets the "Lingua" pref that other scripts read. It becomes 1 for an Italian system
 * language, and 2 for Spanish, French, German or English or when nothing is stored yet; it is
 * always 2 when inglese is ticked. EvitaConnessione is reset to 0 each time.
 */
using UnityEngine;

public class SelezioneLingua : MonoBehaviour
{
    public bool inglese;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("EvitaConnessione", 0);
        if (!inglese)
        {
            if (Application.systemLanguage.ToString() == "Italian")
            {
                PlayerPrefs.SetInt("Lingua", 1);
            }

            if (Application.systemLanguage.ToString() == "Spanish")
            {
                PlayerPrefs.SetInt("Lingua", 2);
            }

            if (Application.systemLanguage.ToString() == "French")
            {
                PlayerPrefs.SetInt("Lingua", 2);
            }

            if (Application.systemLanguage.ToString() == "German")
            {
                PlayerPrefs.SetInt("Lingua", 2);
            }

            // A system language outside these cases keeps whatever Lingua value is already stored,
            // for example 1 from an earlier run.
            if (PlayerPrefs.GetInt("Lingua") == 0 || Application.systemLanguage.ToString() == "English")
            {
                PlayerPrefs.SetInt("Lingua", 2);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Lingua", 2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
