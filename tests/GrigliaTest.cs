/*
 * Tests saving and resuming the game board, and the visual effects that follow its state. Griglia
 * builds an eleven-cell board whose sprite, tag and duration per cell, and whose counters, are all
 * shifted by giro. Values saved from Griglia(n) can therefore be told apart from those of a fresh
 * empty board built with Griglia(-1). Ripresa reloads the Infinito scene and checks that such an
 * empty board gets every field back. EffettiDellaGriglia wires several effect components to one
 * board and checks how they react as primo, the multiplier, the points and a cell tag change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GrigliaTest : Scena
{
    /// <summary>
    /// Index i pairs each name with the GrigliaDiGioco field "sprite" plus that name and with the
    /// sprite at the same index, so a cell's sprite index tells its type.
    /// </summary>
    static readonly string[] tipi = { "Col", "Riga", "Molti", "Base", "Nuke", "Meno", "Carro", "Quad", "Quattro", "Otto", "Bacchetta" };
    readonly Sprite[] sprite = tipi.Select(t => new Sprite { name = t }).ToArray();

    /// <summary>A board of eleven cells "0".."10"; cell i shows sprite (i + giro) % 11.</summary>
    SalvaGriglia Griglia(int giro)
    {
        var g = new GameObject("Griglia");
        var griglia = Con<GrigliaDiGioco>(g);
        // GetField returns null for a name with no public field, and SetValue then throws, so each
        // name here must match a field.
        for (int i = 0; i < tipi.Length; i++) typeof(GrigliaDiGioco).GetField("sprite" + tipi[i]).SetValue(griglia, sprite[i]);
        griglia.durata = new int[tipi.Length];
        for (int i = 0; i < tipi.Length; i++)
        {
            // Tags are TagN with N = i + giro: cell 3 with giro 1 gets Tag4, and cell 0 with giro
            // -1 gets Tag-1.
            var cella = new GameObject(i.ToString()) { tag = "Tag" + (i + giro) };
            cella.transform.parent = g.transform;
            Con<LerpIniziale>(cella);
            // A giro below zero means an empty board: no sprites, zero durations and untouched
            // counters, all of which a load must fill. With giro 1, cell 10 shows sprite (10 + 1)
            // % 11 = 0, Col.
            Con<SpriteRenderer>(cella).sprite = giro < 0 ? null : sprite[(i + giro) % tipi.Length];
            griglia.durata[i] = giro < 0 ? 0 : i * 3 + giro;
        }
        var salva = Con<SalvaGriglia>(g);
        salva.moltiplicatore = Con<TextMesh>(new GameObject("x")).gameObject;
        salva.copiaMoltiplicatore = Con<TextMesh>(new GameObject("x2")).gameObject;
        if (giro >= 0)
        {
            griglia.punti = 1000 + giro;
            griglia.moltiplicatore = 2 + giro;
            griglia.mosse = 10 + giro;
            // Offsetting every counter by giro keeps a board that was never restored from matching
            // the expected values by chance.
            griglia.tempo = 20.5f + giro;
            griglia.mosseCarro = 3 + giro;
        }
        return salva;
    }

    /// <summary>The mode's scene again: its board, as the scene holds it, resumes itself when it starts.</summary>
    void Ripresa(int giro)
    {
        Carica("Infinito");
        SalvaGriglia salva = Griglia(-1);
        // One frame after the scene loads is all the empty board gets before every field is
        // checked.
        Engine.Frame();
        var griglia = salva.GetComponent<GrigliaDiGioco>();
        foreach (Transform cella in salva.transform)
        {
            int i = int.Parse(cella.name);
            Assert.Same(sprite[(i + giro) % tipi.Length], cella.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal("Tag" + (i + giro), cella.tag);
            // Cell 10 at giro 1 expects duration 10 * 3 + 1 = 31; LerpIniziale.colore must stay
            // false on a resumed board.
            Assert.Equal(i * 3 + giro, griglia.durata[i]);
            Assert.False(cella.GetComponent<LerpIniziale>().colore);
        }
        Assert.Equal(1000 + giro, griglia.punti);
        // The multiplier comes back both as the board's field and as "x" plus its value on both
        // text objects, e.g. x3 for giro 1.
        Assert.Equal("x" + (2 + giro), salva.moltiplicatore.GetComponent<TextMesh>().text);
        Assert.Equal("x" + (2 + giro), salva.copiaMoltiplicatore.GetComponent<TextMesh>().text);
        Assert.Equal(10 + giro, griglia.mosse);
        Assert.Equal(20.5f + giro, griglia.tempo);
        Assert.Equal(3 + giro, griglia.mosseCarro);
        // A resumed board has scendiTimer set and primo cleared, unlike a board started without a
        // save, whose primo is true.
        Assert.True(griglia.scendiTimer);
        Assert.False(griglia.primo);
    }

    [Fact]
    public void SalvaEPausaRiprendonoOgniCella()
    {
        // The pause saves only after SalvaGriglia's two-second wait, and then all that Salva saves.
        Griglia(1);
        // 50 frames of 0.02 s make one second, short of the wait, so the first pause stores
        // nothing; 60 more bring the total to 2.2 s.
        Engine.Frames(50, 0.02f);
        Engine.Pause(true);
        Assert.Equal(0, PlayerPrefs.GetInt("SalvataggioPunti"));
        Engine.Frames(60, 0.02f);
        Engine.Pause(true);
        Ripresa(1);
    }

    [Fact]
    public void PuntiOltreDueMiliardiComeTestoENienteDaRiprendereSenzaSalvataggio()
    {
        SalvaGriglia nuova = Griglia(-1);
        // With no save, StartA sets the multiplier to 1 and primo to true, and leaves the cells
        // without sprites.
        nuova.StartA();
        Assert.Equal(1, nuova.GetComponent<GrigliaDiGioco>().moltiplicatore);
        Assert.True(nuova.GetComponent<GrigliaDiGioco>().primo);
        Assert.Null(nuova.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);

        SalvaGriglia salva = Griglia(0);
        salva.Salva();
        // 3000000000 is beyond the int range, so the points must be saved as the text key
        // SalvataggioPuntiStringa.
        salva.GetComponent<GrigliaDiGioco>().punti = 3000000000;
        salva.Salva();
        Assert.Equal("3000000000", PlayerPrefs.GetString("SalvataggioPuntiStringa"));
        SalvaGriglia ripresa = Griglia(-1);
        ripresa.StartA();
        Assert.Equal(3000000000, ripresa.GetComponent<GrigliaDiGioco>().punti);
        // Reading the save back empties the string key, so the same text is not applied again.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("SalvataggioPuntiStringa"));
    }

    [Fact]
    public void EffettiDellaGriglia()
    {
        // The expected inverted text colour, 0.8 red and 0.6 blue, equals 1 - 0.2 and 1 - 0.4 from
        // this background, not from the text's own 0.1.
        Telecamera().backgroundColor = new Color(0.2f, 0.3f, 0.4f);
        var g = new GameObject("Griglia");
        var griglia = Con<GrigliaDiGioco>(g);
        var sconfitta = Con<Sconfitta>(g);
        // The copy is also named 5; after five frames it sits at this cell's x and y while keeping
        // its own z of -1.
        var cella = new GameObject("5") { tag = "Possibile" };
        cella.transform.parent = g.transform;
        cella.transform.position = new Vector3(2, 3, 0);

        var copia = new GameObject("5");
        copia.transform.position = new Vector3(0, 0, -1);
        Con<SpriteRenderer>(copia);
        var segue = Con<SeCopiaPresaPerso>(copia);
        segue.griglia = griglia;
        segue.iniz = new Color(0, 0, 0);
        segue.fin = new Color(1, 0, 0);

        var scritta = new GameObject("Punti");
        Con<TextMesh>(scritta).color = new Color(0.1f, 0.1f, 0.1f);
        var negativo = Con<ColoreNegativoSe>(scritta);
        negativo.griglia = griglia;
        negativo.textB = true;

        var sfondo = new GameObject("Sfondo");
        Con<Renderer>(sfondo);
        var figlio = new GameObject("Figlio");
        figlio.transform.parent = sfondo.transform;
        Con<Renderer>(figlio);
        Con<DisattivaRendererSeTantiPunti>(sfondo).griglia = griglia;

        var etichetta = new GameObject("Moltiplicatore");
        Con<TextMesh>(etichetta).text = "x1";
        Con<Renderer>(etichetta);
        var pop = Con<Singolo_EsciAlCambiamento>(etichetta);
        pop.velocita = 5;
        pop.scalaF = new Vector3(2, 2, 1);

        Engine.Frames(5);
        Assert.Equal(new Vector3(2, 3, -1), copia.transform.position);
        Assert.Equal(segue.iniz, copia.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Vector3.one, etichetta.transform.localScale);
        // Clearing primo and raising the multiplier and points start every effect. After 50 frames
        // the copy reaches fin, the text is inverted, and both background renderers are off. The
        // x2 label has faded to zero alpha with its renderer off.
        griglia.primo = false;
        griglia.moltiplicatore = 2;
        // This value exceeds int, so punti must be a wider type for the assignment to compile.
        griglia.punti = 10000000001;
        etichetta.GetComponent<TextMesh>().text = "x2";
        Engine.Frames(50);
        Assert.Equal(segue.fin, copia.GetComponent<SpriteRenderer>().color);
        Color inverso = scritta.GetComponent<TextMesh>().color;
        Assert.Equal(0.8f, inverso.r, 2);
        Assert.Equal(0.6f, inverso.b, 2);
        Assert.False(sfondo.GetComponent<Renderer>().enabled);
        Assert.False(figlio.GetComponent<Renderer>().enabled);
        Assert.Equal(0f, etichetta.GetComponent<TextMesh>().color.a);
        Assert.False(etichetta.GetComponent<Renderer>().enabled);

        // Tagging the cell Preso sets Sconfitta.parti; with the label changed to x4 it grows past
        // scale 1 on the next frame.
        cella.tag = "Preso";
        griglia.moltiplicatore = 1;
        etichetta.GetComponent<TextMesh>().text = "x4";
        Engine.Frame();
        Assert.True(etichetta.transform.localScale.x > 1);
        Assert.True(sconfitta.parti);
        Engine.Frames(100);
        // After 100 more frames the text's red is back to 0.1, its starting value.
        Assert.Equal(0.1f, scritta.GetComponent<TextMesh>().color.r, 2);
    }
}
