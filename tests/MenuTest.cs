/*
 * Tests menu scripts that load a scene after a button tap. Script makes a camera and a Script
 * object carrying an audio source and the menu component under test, whose button fields each test
 * fills with Bottone. Most tests end with CaricaDopo, given a button, a time and a scene name.
 * Some also check that the sound played once and that an Animato object moved left. The last tests
 * cover the secret unlock, leaving the tutorial with escape, and the arrows and cells that animate
 * inside it.
 */
using UnityEngine;
using Xunit;

public class MenuTest : Scena
{
    /// <summary>
    /// The audio source sits on the same object as the menu, where the tests later read
    /// timesPlayed.
    /// </summary>
    GameObject Script<T>(out T menu) where T : MonoBehaviour, new()
    {
        Telecamera();
        var script = new GameObject("Script");
        Con<AudioSource>(script);
        menu = Con<T>(script);
        return script;
    }

    [Fact]
    public void NegozioApreLaCategoriaDopoTempoEIgnoraIlVuoto()
    {
        GameObject script = Script(out ApriCategoriaNegozio negozio);
        negozio.bonus = Bottone("Bonus", 0);
        negozio.altro = Bottone("Altro", 2);
        LerpIniziale animato = Animato();
        Engine.Frame();
        // A tap at 10,10, away from both buttons, must load nothing and play no sound even after
        // 40 frames.
        Engine.Tap(10, 10);
        Engine.Frames(40);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Assert.Equal(0, script.GetComponent<AudioSource>().timesPlayed);

        CaricaDopo(negozio.altro, 0.5f, "NegozioAltro");
        Assert.Equal(1, script.GetComponent<AudioSource>().timesPlayed);
        // By the time the category scene loads, the animated object must be left of x -0.5.
        Assert.True(animato.transform.position.x < -0.5f);
    }

    [Fact]
    public void ImpostazioniApronoIlTema()
    {
        GameObject script = Script(out ApriImpostazione impostazioni);
        impostazioni.profilo = Bottone("Profilo", 0);
        impostazioni.temi = Bottone("Temi", 2);
        Engine.Frame();
        CaricaDopo(impostazioni.temi, 0.5f, "ScegliTema");
        Assert.Equal(1, script.GetComponent<AudioSource>().timesPlayed);
    }

    [Fact]
    public void PartitaATempo()
    {
        LerpIniziale animato = null;
        FaiPartitePartita partita = null;
        Engine.Scene(() =>
        {
            Script(out partita);
            partita.infinito = Bottone("Infinito", 0);
            partita.atempo = Bottone("ATempo", 2);
            // tempo is set to the same 0.3 that CaricaDopo uses below for loading A Tempo.
            partita.tempo = 0.3f;
            animato = Animato();
        });
        CaricaDopo(partita.atempo, 0.3f, "A Tempo");
        Assert.True(animato.transform.position.x < -0.5f);
    }

    [Fact]
    public void SfideScelteESbloccateDopoVentunoTocchi()
    {
        GameObject script = Script(out ScegliSetSfide sfide);
        sfide.set3 = Bottone("Set3", 0);
        sfide.clip = new AudioClip();
        sfide.attesa = 0.3f;
        GameObject segreto = Bottone("Segreto", 4);
        Con<SbloccaTutteLeSfide>(segreto);
        // Twenty taps change nothing; the twenty-first sets Sfida0 and Sfida45 to 2 and Crediti to
        // one million.
        for (int i = 0; i < 20; i++) Tocca(segreto);
        Assert.Equal(0, PlayerPrefs.GetInt("Sfida0"));
        Tocca(segreto);
        Assert.Equal(2, PlayerPrefs.GetInt("Sfida0"));
        Assert.Equal(2, PlayerPrefs.GetInt("Sfida45"));
        Assert.Equal(1000000, PlayerPrefs.GetInt("Crediti"));

        CaricaDopo(sfide.set3, 0.3f, "Sfide3");
        // Choosing the set also puts sfide.clip on the shared audio source.
        Assert.Same(sfide.clip, script.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void TutorialSceltoOLasciatoConEscape()
    {
        Script(out ScegliTutorial tutorial);
        tutorial.scritte = Bottone("Scritte", 0);
        tutorial.attesa = 0.3f;
        Engine.Frame();
        CaricaDopo(tutorial.scritte, 0.3f, "Tutorial");

        // A second tutorial menu, with no button tapped, goes back to MenuIniziale within 20
        // frames of escape being held for one frame.
        Script(out tutorial);
        tutorial.attesa = 0.3f;
        Engine.Key("escape", true);
        Engine.Frame();
        Engine.Key("escape", false);
        Engine.Frames(20);
        Assert.Equal("MenuIniziale", Application.loadedLevelName);

        Carica("Tutorial");
        Telecamera();
        GameObject esci = Bottone("Esci", 0);
        Con<EsciDalTutorial>(esci);
        // Leaving the tutorial is checked with 0.6 rather than the 0.3 used for entering it.
        CaricaDopo(esci, 0.6f, "MenuIniziale");
    }

    [Fact]
    public void FrecceECaselleDelTutorial()
    {
        var frecce = new GameObject("Frecce");
        for (int i = 0; i < 2; i++)
        {
            var freccia = new GameObject("Freccia" + i);
            freccia.transform.parent = frecce.transform;
            Con<SpriteRenderer>(freccia).color = new Color(1, 1, 1, 0.45f);
        }
        var movimento = Con<FrecceTutorial>(frecce);
        movimento.velocita = 5;
        var caselle = new GameObject("Caselle");
        for (int i = 0; i < 3; i++) Con<SpriteRenderer>(new GameObject("Casella" + i)).transform.parent = caselle.transform;
        var evidenzia = Con<ScegliCasella>(caselle);
        evidenzia.iniziale = new Color(1, 1, 1);
        evidenzia.finale = new Color(1, 0, 0);
        Engine.Frame();
        // Setting tempPos and diminuisci starts the arrows. Within five frames their alpha drops
        // below 0.4 while they are still at the origin. After 150 frames in all they have reached
        // tempPos, pos equals it, and alpha is above 0.4 again.
        movimento.tempPos = new Vector3(3, 3, 0);
        movimento.diminuisci = true;
        Engine.Frames(5);
        Assert.True(frecce.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a < 0.4f);
        Assert.Equal(new Vector3(0, 0, 0), frecce.transform.position);

        Engine.Frames(45);
        // At 51 frames cell 1 is reddened, with green below 0.5, while cell 0 is near white again;
        // by 151 frames the index is back at 0 among the three cells.
        Assert.Equal(1, evidenzia.numeroCasella);
        Assert.True(caselle.transform.GetChild(1).GetComponent<SpriteRenderer>().color.g < 0.5f);
        Assert.True(caselle.transform.GetChild(0).GetComponent<SpriteRenderer>().color.g > 0.5f);
        Engine.Frames(100);
        Assert.Equal(new Vector3(3, 3, 0), frecce.transform.position);
        Assert.Equal(movimento.tempPos, movimento.pos);
        Assert.True(frecce.transform.GetChild(1).GetComponent<SpriteRenderer>().color.a > 0.4f);
        Assert.Equal(0, evidenzia.numeroCasella);
    }
}
