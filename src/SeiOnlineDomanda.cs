/*
 * Picks which of four panels this screen shows. After a short delay it fetches the start of a web
 * page on a thread-pool thread. Then, every frame, it shows the online panel when the user is
 * signed in and the page answered, a sign-in panel when only the network works, or a no-connection
 * panel otherwise.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System;
using System.Threading;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SeiOnlineDomanda : MonoBehaviour
{
    public GameObject online, nonOnline, senzaConnessione, controllo;
    bool connesso;
    float attesa = 0.6f;
    bool vai;
    volatile bool risposto;

    // Use this for initialization
    void StartTutto()
    {
        // The connection counts as present only if the marker text appears within the first 80
        // characters fetched. A failed request returns an empty string and so gives false.
        string HTML = GetHtmlFromUri("http://google.com");
        if (HTML == string.Empty)
            connesso = false;
        else
            if (!HTML.Contains("schema.org/WebPage"))
            connesso = false;
        else
            connesso = true;
    }

    /// <summary>
    /// Returns the first 80 characters of the body, or an empty string on any exception or a status
    /// outside 200 to 298.
    /// </summary>
    public string GetHtmlFromUri(string resource)
    {
            string html = string.Empty;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
            try
            {
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                    if (isSuccess)
                    {
                        using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                        {
                            // ReadBlock fills at most 80 chars. Unfilled slots stay '\0' and are
                            // still appended, so on success the result is always 80 characters
                            // long.
                            char[] cs = new char[80];
                            reader.ReadBlock(cs, 0, cs.Length);
                            foreach(char ch in cs)
                            {
                                html += ch;
                            }
                        }
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return html;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Waits 0.6 s before the probe, which runs once per scene off the main thread, so a slow
        // network doesn't freeze the game; controllo stays up until it answers.
        attesa -= Time.deltaTime;

        if (attesa < 0 && vai==false)
        {
            // connesso is written on the worker before risposto is set, and risposto is volatile,
            // so the main thread sees the result once it sees the flag.
            ThreadPool.QueueUserWorkItem(_ => { StartTutto(); risposto = true; });
            vai = true;
        }

        // Once answered, the panels and the GestisciLerp.Awake call are reapplied every frame, so
        // a later sign-in switches to the online panel without a new probe.
        if (risposto)
        {
            if (Social.localUser.authenticated && connesso == true)
            {
                online.SetActive(true);
                controllo.SetActive(false);
                nonOnline.SetActive(false);
                senzaConnessione.SetActive(false);
                GetComponent<GestisciLerp>().Awake();
            }
            else
            {
                if (connesso == true)
                {
                    online.SetActive(false);
                    senzaConnessione.SetActive(false);
                    nonOnline.SetActive(true);
                    controllo.SetActive(false);
                    GetComponent<GestisciLerp>().Awake();

                    // On the sign-in panel, a click on the "Collegati" collider starts interactive
                    // authentication. The outcome is only logged here; the next frames pick it up
                    // through Social.localUser.authenticated.
                    if (Input.GetMouseButtonDown(0))
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;

                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject.name == "Collegati")
                            {
                                Social.localUser.Authenticate((bool success) =>
                                {
                                    if (success)
                                    {
                                        Debug.Log("Success");
                                    }
                                    else
                                    {
                                        Debug.Log("Unsuccess");
                                    }
                                });
                            }
                        }
                    }
                }
                else
                {
                    senzaConnessione.SetActive(true);
                    online.SetActive(false);
                    nonOnline.SetActive(false);
                    controllo.SetActive(false);
                    GetComponent<GestisciLerp>().Awake();
                }
            }
        }
    }
}
