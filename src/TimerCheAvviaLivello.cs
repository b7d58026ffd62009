using UnityEngine;

/// <summary>
/// Counts down timer seconds and then loads the main menu; it keeps reloading every frame while the
/// object survives.
/// </summary>
public class TimerCheAvviaLivello : MonoBehaviour
{
    public float timer;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Application.LoadLevel("MenuIniziale");
        }
    }
}
