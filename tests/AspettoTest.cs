using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class AspettoTest : Scena
{
    /// <summary>
    /// The dark background that the asserts expect both on the camera and in the next scene.
    /// </summary>
    static readonly Color scuro = new Color(0.039f, 0.039f, 0.039f);

    Camera TelecameraConTema()
    {
        Camera camera = Telecamera();
        camera.backgroundColor = Color.white;
        var sfuma = Con<LerpInizialeColoreCamera>(camera.gameObject);
        sfuma.coloreFinale = Color.white;
        var tema = Con<TemaScuro>(camera.gameObject);
        tema.coloreNormale = Color.white;
        tema.coloreScuro = scuro;
        return camera;
    }

    /// <summary>The camera of the next scene, once its fade is over.</summary>
    Color SfondoDellaScenaDopo()
    {
        // Carica runs first so the camera below belongs to a fresh scene; 60 frames at 0.02 s give
        // its fade 1.2 s to finish before the colour is read.
        Carica("Profilo");
        Camera camera = TelecameraConTema();
        Engine.Frames(60);
        return camera.backgroundColor;
    }

    [Fact]
    public void TemaScuroSceltoConDissolvenza()
    {
        Camera camera = TelecameraConTema();
        var applica = Con<ApplicaTema>(new GameObject("Script"));
        applica.si = Bottone("Si", 0);
        applica.no = Bottone("No", 2);
        applica.attesa = 0.5f;
        // Timing after the tap, which takes two frames: 0.04 s + 10 × 0.02 = 0.24 s, which is
        // under attesa 0.5, so the fade is midway and the red channel lies between 0.5 and 0.99.
        LerpIniziale animato = Animato();
        Engine.Frames(60);
        Tocca(applica.si);
        Engine.Frames(10);
        Assert.Equal("Scuro", PlayerPrefs.GetString("TemaAttivato"));
        Assert.InRange(camera.backgroundColor.r, 0.5f, 0.99f);
        Assert.True(animato.transform.position.x < -0.5f);
        // Twenty more frames bring the time to 0.64 s, past the 0.5 s wait, so the level has
        // changed by the end of that frame.
        Engine.Frames(20);
        Assert.Equal("MenuIniziale", Application.loadedLevelName);
        Assert.Equal(scuro, SfondoDellaScenaDopo());
    }

    [Fact]
    public void TemaCambiatoAlTocco()
    {
        Camera camera = TelecameraConTema();
        GameObject cambia = Bottone("Tema", 0);
        Con<Renderer>(cambia);
        var tema = Con<CambiaTema>(cambia);
        tema.tick1 = new GameObject("Tick1");
        tema.tick2 = new GameObject("Tick2");
        // Sixty frames with no tap leave the light theme saved and the button's Renderer disabled.
        Engine.Frames(60);
        Assert.Equal("Chiaro", PlayerPrefs.GetString("TemaAttivato"));
        Assert.False(cambia.GetComponent<Renderer>().enabled);

        // A tap switches to dark and saves tick position and tile colours along with the theme;
        // the second tap below switches back, and the next scene then follows the saved light
        // theme.
        Tocca(cambia);
        Assert.Equal("Scuro", PlayerPrefs.GetString("TemaAttivato"));
        Assert.True(cambia.GetComponent<Renderer>().enabled);
        Assert.Equal(scuro, camera.backgroundColor);
        Assert.Equal(-0.47f, PlayerPrefs.GetFloat("xTick1"));
        Assert.Equal(0.29f, PlayerPrefs.GetFloat("ColorePresiR"));
        Assert.Equal(0.498f, PlayerPrefs.GetFloat("ColorePossibiliB"));

        Tocca(cambia);
        Assert.Equal("Chiaro", PlayerPrefs.GetString("TemaAttivato"));
        Assert.Equal(Color.white, camera.backgroundColor);
        Assert.Equal(Color.white, SfondoDellaScenaDopo());
    }

    [Fact]
    public void ColoreDelleCaselleSalvatoERipreso()
    {
        GameObject Scena(out SelezionaColore seleziona)
        {
            Telecamera();
            seleziona = Con<SelezionaColore>(new GameObject("Script"));
            seleziona.tick1 = new GameObject("Tick1");
            seleziona.tick2 = new GameObject("Tick2");
            seleziona.tick1T = new GameObject("Tick1T");
            seleziona.tick2T = new GameObject("Tick2T");
            GameObject presi = Bottone("Rosso", 1, 2);
            presi.tag = "ColorePresi";
            Con<LerpIniziale>(presi).coloreFinale = new Color(0.8f, 0.1f, 0.2f);
            GameObject tempo = Bottone("Verde", 3, 2);
            tempo.tag = "ColorePresiTEMPO";
            Con<LerpIniziale>(tempo).coloreFinale = new Color(0.1f, 0.7f, 0.3f);
            // One frame runs Start, so SelezionaColore reads any saved choice before the test
            // looks at the ticks.
            Engine.Frame();
            return presi;
        }

        Scena(out SelezionaColore prima);
        Tocca(GameObject.Find("Rosso"));
        Tocca(GameObject.Find("Verde"));
        // Worked offset: the tile sits at x = 1 and the tick lands 0.07 to its right; the timed
        // tick also moves to z = -1.
        Assert.Equal(new Vector3(1.07f, 2, 0), prima.tick1.transform.position);
        Assert.Equal(new Vector3(3.07f, 2, -1), prima.tick1T.transform.position);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("ColorePresiR"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("ColorePresiGT"));
        Assert.Equal(1, PlayerPrefs.GetInt("CambiatoPresi"));
        Assert.Equal(1, PlayerPrefs.GetInt("CambiatoPresiT"));

        // After the new load the same build, with no taps, must put the ticks back where they
        // were, read only from the saved keys.
        Carica("Personalizza");
        Scena(out SelezionaColore dopo);
        Assert.Equal(new Vector3(1.07f, 2, 0), dopo.tick1.transform.position);
        Assert.Equal(new Vector3(3.07f, 2, -1), dopo.tick1T.transform.position);
    }

    [Fact]
    public void LinguaDalSistema()
    {
        Application.systemLanguage = SystemLanguage.Italian;
        PlayerPrefs.SetInt("EvitaConnessione", 1);
        Con<SelezioneLingua>(new GameObject("Script"));
        var etichetta = new GameObject("Etichetta");
        Con<TextMesh>(etichetta);
        var lingua = Con<Multilingua>(etichetta);
        lingua.italiano = "Gioca";
        lingua.inglese = "Play";
        // Italian maps to Lingua 1, the EvitaConnessione flag is cleared, and the label takes the
        // Italian string.
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Lingua"));
        Assert.Equal(0, PlayerPrefs.GetInt("EvitaConnessione"));
        Assert.Equal("Gioca", etichetta.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void LinguaIngleseSeNonItaliana()
    {
        // Each call adds a new SelezioneLingua; Start runs once per script, so the frame starts
        // only the new one while PlayerPrefs keeps the earlier result.
        int Lingua(SystemLanguage sistema, bool inglese = false)
        {
            Application.systemLanguage = sistema;
            Con<SelezioneLingua>(new GameObject("Script")).inglese = inglese;
            Engine.Frame();
            return PlayerPrefs.GetInt("Lingua");
        }

        // With nothing saved, Unknown gives 2. After Italian saves 1, Unknown leaves that 1 in
        // place, French gives 2, and the inglese flag gives 2 even for Italian.
        Assert.Equal(2, Lingua(SystemLanguage.Unknown));
        Assert.Equal(1, Lingua(SystemLanguage.Italian));
        Assert.Equal(1, Lingua(SystemLanguage.Unknown));
        Assert.Equal(2, Lingua(SystemLanguage.French));
        PlayerPrefs.SetInt("Lingua", 1);
        Assert.Equal(2, Lingua(SystemLanguage.Italian, true));
    }

    /// <summary>One load of a scene with the rate prompt, as the scene holds it.</summary>
    GameObject Finestra()
    {
        GameObject finestra = null;
        // Built inside Engine.Scene so every Awake runs only after the prompt, its Collider child
        // and the three answer buttons at x 0, 2 and 4 all exist; the frame after it runs Start.
        Engine.Scene(() =>
        {
            Telecamera();
            Con<GestisciLerp>(new GameObject("Script"));
            finestra = new GameObject("Finestra");
            Con<EsciAlla10Volta>(finestra);
            new GameObject("Collider").transform.parent = finestra.transform;
            string[] risposte = { "Sì", "No", "PiuTardi" };
            for (int i = 0; i < risposte.Length; i++) Con<LerpIniziale>(Bottone(risposte[i], i * 2, 0, finestra)).posIniziale = new Vector3(i * 2, -5, 0);
        });
        Engine.Frame();
        return finestra;
    }

    GameObject DopoCaricamenti(int volte)
    {
        GameObject finestra = null;
        // Each round loads MenuIniziale and rebuilds the scene, so only saved keys count how many
        // loads have happened.
        for (int i = 0; i < volte; i++)
        {
            Carica("MenuIniziale");
            finestra = Finestra();
        }
        return finestra;
    }

    [Fact]
    public void ValutaMostrataDopoDieciCaricamenti()
    {
        // Loads 1 to 10 keep the prompt hidden and the 11th shows it.
        Assert.False(DopoCaricamenti(10).activeSelf);
        GameObject finestra = DopoCaricamenti(1);
        Assert.True(finestra.activeSelf);
        Tocca(finestra.transform.Find("Sì").gameObject);
        Tocca(finestra.transform.Find("Sì").gameObject);
        Assert.Equal(5, PlayerPrefs.GetInt("Crediti"));
        Assert.StartsWith("market://", Application.lastOpenedURL);
        Assert.False(finestra.transform.Find("Collider").gameObject.activeSelf);
        Engine.Frames(20);
        Assert.False(finestra.activeSelf);
        Assert.False(DopoCaricamenti(12).activeSelf);
    }

    [Fact]
    public void ValutaPiuTardiRiparteENoChiude()
    {
        GameObject finestra = DopoCaricamenti(11);
        // Later hides the prompt and restarts the count: the next 10 loads stay hidden and the
        // 11th shows it again.
        Tocca(finestra.transform.Find("PiuTardi").gameObject);
        Engine.Frames(20);
        Assert.False(finestra.activeSelf);
        Assert.False(DopoCaricamenti(10).activeSelf);
        finestra = DopoCaricamenti(1);
        Assert.True(finestra.activeSelf);
        // No gives no credits, and the prompt then stays hidden through 12 further loads.
        Tocca(finestra.transform.Find("No").gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("Crediti"));
        Assert.False(DopoCaricamenti(12).activeSelf);
    }

    [Fact]
    public void ColoriCheSeguonoLaFonte()
    {
        Camera camera = Telecamera();
        camera.backgroundColor = new Color(0.3f, 0.4f, 0.5f, 0.6f);
        var indicatore = new GameObject("Indicatore");
        Con<Renderer>(indicatore).material.color = new Color(0.2f, 0.4f, 0.6f, 0.5f);
        var segue = new GameObject("Segue");
        Con<SpriteRenderer>(segue);
        Con<ColoreComeIndicatore>(segue).indicatore = indicatore;
        var sfondo = new GameObject("Sfondo");
        Con<SpriteRenderer>(sfondo).color = new Color(1, 1, 1, 0.25f);
        Con<ColoreComeSfondoCamera>(sfondo).senzaAlpha = true;
        var pieno = new GameObject("Pieno");
        Con<SpriteRenderer>(pieno);
        Con<ColoreComeSfondoCamera>(pieno);
        // Set before Base is built so ColoreInBaseASfondo finds it when it reads the saved choice.
        PlayerPrefs.SetInt("Sfondo3", 2);
        var base_ = new GameObject("Base");
        Con<SpriteRenderer>(base_);
        Con<LerpIniziale>(base_);
        // Only this component is added inside Engine.Scene so its Awake is held back until
        // coloreSfondo has been filled.
        Engine.Scene(() =>
        {
            var colori = Con<ColoreInBaseASfondo>(base_);
            colori.coloreSfondo = new Color[5];
            colori.coloreSfondo[3] = new Color(0.1f, 0.2f, 0.3f, 1);
        });
        var bordo = new GameObject("Bordo");
        Con<LerpIniziale>(bordo).coloreFinale = new Color(0, 0, 0);
        new GameObject("Linea").transform.parent = bordo.transform;
        Con<AbilitaBordo>(bordo);
        Engine.Frame();
        // Expected colours: Segue copies the indicator's colour with alpha forced from 0.5 to 1;
        // Sfondo takes the camera's RGB and keeps its own 0.25 alpha; Pieno copies the camera
        // colour including its 0.6 alpha.
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), segue.GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(0.3f, 0.4f, 0.5f, 0.25f), sfondo.GetComponent<SpriteRenderer>().color);
        Assert.Equal(camera.backgroundColor, pieno.GetComponent<SpriteRenderer>().color);
        // From entry 3 of coloreSfondo Base takes blue 0.3 and gets alpha 0.7, checked to three
        // decimal places.
        Assert.Equal(0.7f, base_.GetComponent<LerpIniziale>().coloreFinale.a, 3);
        Assert.Equal(0.3f, base_.GetComponent<LerpIniziale>().coloreFinale.b);
        Assert.Equal(Color.white, bordo.GetComponent<LerpIniziale>().coloreFinale);

        // With Sfondo0 set to 2 a new border drops its line, which is gone by the end of the
        // frame, and disables its own script.
        PlayerPrefs.SetInt("Sfondo0", 2);
        var bordo2 = new GameObject("Bordo2");
        new GameObject("Linea2").transform.parent = bordo2.transform;
        Con<AbilitaBordo>(bordo2);
        Engine.Frame();
        Assert.Null(GameObject.Find("Linea2"));
        Assert.False(bordo2.GetComponent<AbilitaBordo>().enabled);
    }

    [Fact]
    public void SfondoCaricatoVolumeSpentoETimer()
    {
        GameObject Sfondo(string nome)
        {
            var g = new GameObject(nome);
            Con<SpriteRenderer>(g).sprite = new Sprite();
            // Inside Engine.Scene so nomeSfondo is set before CaricaSfondo's Awake; a name with no
            // matching sprite leaves the sprite null.
            Engine.Scene(() => Con<CaricaSfondo>(g).nomeSfondo = nome);
            return g;
        }

        Assert.Equal("Sfondo5", Sfondo("Sfondo5").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Sfondo("Sfondo99").GetComponent<SpriteRenderer>().sprite);
        var musica = new GameObject("Musica");
        Con<AudioSource>(musica);
        Con<DisattivaVolume>(musica);
        Con<DontDestroyE>(musica);
        Con<TimerCheAvviaLivello>(new GameObject("Timer")).timer = 0.5f;
        // Twenty frames make 0.4 s, under the 0.5 s timer, so no level has loaded yet while the
        // volume is already 0.
        Engine.Frames(20);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Assert.Equal(0, musica.GetComponent<AudioSource>().volume);
        // Ten more frames reach 0.6 s. The load at the end of that frame destroys root objects not
        // kept on load, so Sfondo5 is gone while the same Musica object remains.
        Engine.Frames(10);
        Assert.Equal("MenuIniziale", Application.loadedLevelName);
        Assert.Same(musica, GameObject.Find("Musica"));
        Assert.Null(GameObject.Find("Sfondo5"));
    }

    [Fact]
    public void PopAlToccoSoloSeAbilitato()
    {
        Telecamera();
        GameObject bottone = Bottone("Gioca", 0);
        Con<SpriteRenderer>(bottone).color = new Color(0, 0, 1);
        var esci = Con<EsciAlTocco>(bottone);
        esci.velocita = 5;
        esci.coloreFin = new Color(0, 0, 1, 0);
        GameObject spento = Bottone("Spento", 2);
        Con<EsciAlTocco>(spento).eenabled = false;
        var altro = new GameObject("Altro");
        Con<SpriteRenderer>(altro).color = new Color(0, 1, 0);
        Con<BoxCollider>(altro);
        Engine.Frame();
        // A button with eenabled false makes no pop, so nothing is tagged Instance.
        Tocca(spento);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Instance"));

        Tocca(bottone);
        // The tap makes exactly one Instance copy with its collider off; 30 frames (0.6 s) at
        // velocita 5 grow it past 1.4 in scale and fade its alpha below 0.1.
        GameObject pop = Assert.Single(GameObject.FindGameObjectsWithTag("Instance"));
        Assert.False(pop.GetComponent<BoxCollider>().enabled);
        Engine.Frames(30);
        Assert.True(pop.transform.localScale.x > 1.4f);
        Assert.True(pop.GetComponent<SpriteRenderer>().color.a < 0.1f);

        // Forza makes a pop from another object: only one Instance remains, it is a new object,
        // and it is green like Altro.
        esci.Forza(altro);
        Engine.Frame();
        GameObject forzato = Assert.Single(GameObject.FindGameObjectsWithTag("Instance"));
        Assert.NotSame(pop, forzato);
        Assert.True(forzato.GetComponent<SpriteRenderer>().color.g > 0.8f);
    }

    [Fact]
    public void AnalisiDiOgniToccoTranneIndietro()
    {
        Telecamera();
        Con<Analisi>(new GameObject("Script"));
        GameObject indietro = Bottone("Indietro", 0);
        GameObject negozio = Bottone("Negozio", 2);
        // A tap on Indietro sends nothing, while the tap on Negozio and one on empty space at (10,
        // 10) each send the same event, giving 2.
        Tocca(indietro);
        Assert.Empty(UnityAnalytics.Sent);
        Tocca(negozio);
        Engine.Tap(10, 10);
        Assert.Equal(2, UnityAnalytics.Sent.Count);
        Assert.All(UnityAnalytics.Sent, e => Assert.Equal("CustomEvent Toccato Cash Boh=+1", e));
    }

    [Fact]
    public void LerpInizialeAttendeEScambia()
    {
        LerpIniziale atteso = null, senzaColore = null, evitato = null, spento = null, nuovo = null;
        GestisciLerp gestisci = null;
        // Built in Engine.Scene so the fields below are in place before any Awake runs; Nuovo
        // starts inactive.
        Engine.Scene(() =>
        {
            gestisci = Con<GestisciLerp>(new GameObject("Script"));
            LerpIniziale Lerp(string nome, float y)
            {
                var g = new GameObject(nome);
                Con<SpriteRenderer>(g);
                var lerp = Con<LerpIniziale>(g);
                lerp.posIniziale = new Vector3(-1, y, 0);
                lerp.posFinale = new Vector3(1, y, 0);
                lerp.coloreFinale = new Color(1, 0, 0);
                return lerp;
            }
            atteso = Lerp("Atteso", 0);
            atteso.attesa = 0.5f;
            senzaColore = Lerp("SenzaColore", 1);
            senzaColore.colore = false;
            evitato = Lerp("Evitato", 2);
            evitato.evita = true;
            spento = Lerp("Spento", 3);
            spento.enabled = false;
            nuovo = Lerp("Nuovo", 4);
            nuovo.gameObject.SetActive(false);
        });
        // GestisciLerp.Awake is called by hand before every frame. Twenty frames make 0.4 s, still
        // under Atteso's 0.5 s wait, so Atteso, Evitato and the disabled Spento remain at x = 0.
        for (int i = 0; i < 20; i++)
        {
            gestisci.Awake();
            Engine.Frame();
        }
        Assert.Equal(0f, atteso.transform.position.x);
        Assert.True(senzaColore.transform.position.x > 0.8f);
        // SenzaColore moves to its end but keeps white, because colore is false.
        Assert.Equal(Color.white, senzaColore.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0f, evitato.transform.position.x);
        Assert.Equal(0f, spento.transform.position.x);

        // Activating Nuovo and stepping 30 more frames brings the total to 1.0 s: Atteso is past
        // its wait, near x = 1 and red (green below 0.1), and Nuovo has moved as well.
        nuovo.gameObject.SetActive(true);
        gestisci.Awake();
        for (int i = 0; i < 30; i++)
        {
            gestisci.Awake();
            Engine.Frame();
        }
        Assert.True(atteso.transform.position.x > 0.8f);
        Assert.True(atteso.GetComponent<SpriteRenderer>().color.g < 0.1f);
        Assert.True(nuovo.transform.position.x > 0.9f);

        // Scambia sends each one back; after 50 frames (1 s) both are near x = -1 and Atteso's
        // green is back above 0.9.
        atteso.Scambia();
        senzaColore.Scambia();
        Engine.Frames(50);
        Assert.True(atteso.transform.position.x < -0.9f);
        Assert.True(atteso.GetComponent<SpriteRenderer>().color.g > 0.9f);
        Assert.True(senzaColore.transform.position.x < -0.9f);
    }
}
