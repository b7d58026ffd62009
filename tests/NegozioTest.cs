/*
 * Tests the shop scenes: bonuses bought with credits, upgrades of the multiplier limit and
 * duration, backgrounds, the pack opening that drops cards, and credit packs bought through the
 * Soomla store. Each Negozio helper builds its shop under a Script object. Tests set Crediti and
 * other PlayerPrefs keys before the first frame and then tap buttons with Tocca. A purchase is
 * judged mostly by how PlayerPrefs keys and credits change and by how often the audio source
 * played. The credit tests also check the store balance and the analytics events sent.
 */
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class NegozioTest : Scena
{
    /// <summary>
    /// Set by NegozioBonus and NegozioAltro so tests can count plays on that audio source; the
    /// other shop builders keep a local of the same name instead.
    /// </summary>
    GameObject script;

    // The bonus shop: "CompraBonus" under Bonus4x and BonusMagnete, and the pack.
    AcquistaBonus NegozioBonus()
    {
        Telecamera();
        script = new GameObject("Script");
        var acquista = Con<AcquistaBonus>(script);
        acquista.costo4x = 100;
        acquista.costoMagnete = 50;
        acquista.costoPacchetto = 300;
        Con<AudioSource>(script);
        // Each bonus button is named CompraBonus under a parent named after its PlayerPrefs key,
        // so tests reach it as the first child of Bonus4x or BonusMagnete.
        Con<EsciAlTocco>(Bottone("CompraBonus", 0, 0, new GameObject("Bonus4x"))).singoloNegozio2 = true;
        Con<EsciAlTocco>(Bottone("CompraBonus", 2, 0, new GameObject("BonusMagnete"))).singoloNegozio2 = true;
        Con<EsciAlTocco>(Bottone("CompraBonusPacco", 4)).singoloNegozio2 = true;
        return acquista;
    }

    [Fact]
    public void BonusCompratoSoloConCreditiBastanti()
    {
        NegozioBonus();
        // 150 credits cover the 100 for the 4x bonus only once. The second tap, at 50 credits,
        // must change nothing, play no sound and add no further Instance object.
        PlayerPrefs.SetInt("Crediti", 150);
        Engine.Frame();
        GameObject bonus4x = GameObject.Find("Bonus4x").transform.GetChild(0).gameObject;
        Tocca(bonus4x);
        Assert.Equal(1, PlayerPrefs.GetInt("Bonus4x"));
        Assert.Equal(50, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(1, script.GetComponent<AudioSource>().timesPlayed);
        GameObject pop = Assert.Single(GameObject.FindGameObjectsWithTag("Instance"));

        Tocca(bonus4x);
        Assert.Equal(1, PlayerPrefs.GetInt("Bonus4x"));
        Assert.Equal(50, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(1, script.GetComponent<AudioSource>().timesPlayed);
        Assert.Same(pop, Assert.Single(GameObject.FindGameObjectsWithTag("Instance")));
    }

    [Fact]
    public void BonusConCreditiUgualiAlCostoPaccoETasti()
    {
        NegozioBonus();
        LerpIniziale animato = Animato();
        // 50 credits equal the magnet cost exactly, and that is enough to buy it, leaving 0.
        PlayerPrefs.SetInt("Crediti", 50);
        Engine.Frame();
        Tocca(GameObject.Find("BonusMagnete").transform.GetChild(0).gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("BonusMagnete"));
        Assert.Equal(0, PlayerPrefs.GetInt("Crediti"));

        // Holding w for three frames, then q for one, takes the credits from 0 to 2.
        Engine.Key("w", true);
        Engine.Frames(3);
        Engine.Key("w", false);
        Engine.Key("q", true);
        Engine.Frame();
        Engine.Key("q", false);
        Assert.Equal(2, PlayerPrefs.GetInt("Crediti"));

        // 301 credits buy the 300 pack and leave 1; ScartaPacco loads after 1.5 s, by which time
        // the animated object is left of -0.9.
        PlayerPrefs.SetInt("Crediti", 301);
        CaricaDopo(GameObject.Find("CompraBonusPacco"), 1.5f, "ScartaPacco");
        Assert.Equal(1, PlayerPrefs.GetInt("Crediti"));
        Assert.True(animato.transform.position.x < -0.9f);
    }

    [Fact]
    public void ScartaPaccoFaScendereLeSchedeUnaDopoLAltra()
    {
        var script = new GameObject("Script");
        Con<GestisciLerp>(script);
        var schede = Con<FaiScendereSchede>(script);
        schede.attesa = 0.3f;
        schede.aumentoY = 1;
        schede.aumentoIpsilon = -1;
        string[] nomi = { "scheda4x", "schedaMagnete", "schedaTarget", "schedaBox", "schedaDito", "schedaGun" };
        GameObject[] modelli = nomi.Select(n => new GameObject(n)).ToArray();
        foreach (GameObject modello in modelli)
        {
            Con<SpriteRenderer>(modello);
            var lerp = Con<LerpIniziale>(modello);
            lerp.evita = true;
            lerp.posFinale = new Vector3(0, 2, 0);
            // GetField uses the model's name, so each entry of nomi must equal a public field of
            // FaiScendereSchede.
            typeof(FaiScendereSchede).GetField(modello.name).SetValue(schede, modello);
        }
        Con<FaiUscireBonus>(new GameObject("Bonus"));
        Engine.Frame();

        string[] chiavi = { "Bonus4x", "BonusMagnete", "BonusTarget", "BonusBox", "BonusDito", "BonusGun" };
        // Ordering by attesa gives the drop order: the first card has started moving while the
        // last still waits at -4.5.
        LerpIniziale[] carte = Object.FindObjectsOfType<LerpIniziale>().OrderBy(l => l.attesa).ToArray();
        Assert.InRange(carte.Length, 3, 9);
        Assert.All(modelli, m => Assert.False(m.activeInHierarchy));
        Assert.All(carte, c => Assert.Equal(-4.5f, c.transform.position.x));
        Assert.Equal(carte.Count(c => c.name == "schedaGun(Clone)"), PlayerPrefs.GetInt("BonusGun"));
        // Any card count from 3 to 9 passes. The six bonus keys must sum to 3 to 10 more than the
        // number of cards, e.g. 8 to 15 for five cards, and BonusGun must equal the number of gun
        // cards.
        Assert.InRange(chiavi.Sum(PlayerPrefs.GetInt) - carte.Length, 3, 10);

        Engine.Frames(20);
        Assert.True(carte[0].transform.position.x > -4);
        Assert.Equal(-4.5f, carte[carte.Length - 1].transform.position.x);
        // 50 frames per card are enough for every card to reach its posFinale x to one decimal.
        Engine.Frames(50 * carte.Length);
        Assert.All(carte, c => Assert.Equal(c.posFinale.x, c.transform.position.x, 1));
    }

    AcquistaAltro NegozioAltro()
    {
        Telecamera();
        script = new GameObject("Script");
        Con<AudioSource>(script);
        var altro = Con<AcquistaAltro>(script);
        altro.costo = Con<TextMesh>(new GameObject("Costo"));
        altro.costo2 = Con<TextMesh>(new GameObject("Costo2"));
        // The duration button differs only by durata = true, so one component type watches either
        // the limit or the duration.
        Con<DisattivaSeLimiteRaggiunto>(Bottone("AumentaMoltiplicatore", 0));
        Con<DisattivaSeLimiteRaggiunto>(Bottone("AumentaDurata", 2)).durata = true;
        return altro;
    }

    [Fact]
    public void AltroAumentaLimiteEDurata()
    {
        AcquistaAltro altro = NegozioAltro();
        PlayerPrefs.SetInt("Lingua", 1);
        PlayerPrefs.SetInt("Crediti", 100);
        Engine.Frame();
        // The first frame stores 4096 when no limit is set. At that limit the limit upgrade costs
        // 8 and the duration upgrade 10, shown in Italian since Lingua is 1.
        Assert.Equal(4096, PlayerPrefs.GetInt("LimiteMoltiplicatore"));
        Assert.Equal("Costo: 8 crediti", altro.costo.text);
        Assert.Equal("Costo: 10 crediti", altro.costo2.text);

        Tocca(GameObject.Find("AumentaMoltiplicatore"));
        Tocca(GameObject.Find("AumentaDurata"));
        Assert.Equal(8192, PlayerPrefs.GetInt("LimiteMoltiplicatore"));
        Assert.Equal(10.5f, PlayerPrefs.GetFloat("DurataMoltiplicatore"));
        // 100 - 8 - 10 = 82. The limit doubles to 8192 and the duration rises to 10.5. The next
        // limit cost shown is 16, doubling with the limit.
        Assert.Equal(82, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(2, script.GetComponent<AudioSource>().timesPlayed);
        PlayerPrefs.SetInt("Lingua", 2);
        Engine.Frame();
        Assert.Equal("Cost: 16 credits", altro.costo.text);
    }

    [Fact]
    public void AltroChiedePiuDelCostoEFermaAlLimite()
    {
        NegozioAltro();
        GameObject limite = GameObject.Find("AumentaMoltiplicatore");
        GameObject durata = GameObject.Find("AumentaDurata");
        // 8 credits equal the limit cost, yet the tap buys nothing, so this upgrade needs more
        // credits than it costs.
        PlayerPrefs.SetInt("Crediti", 8);
        Engine.Frame();
        Tocca(limite);
        Assert.Equal(4096, PlayerPrefs.GetInt("LimiteMoltiplicatore"));
        Assert.Equal(8, PlayerPrefs.GetInt("Crediti"));

        // Near the caps, the limit goes from 8388608 to its cap of 10000000 for 16384 credits, and
        // the duration from 14.8 to 15 for 96. Both buttons are then hidden.
        PlayerPrefs.SetInt("LimiteMoltiplicatore", 8388608);
        PlayerPrefs.SetFloat("DurataMoltiplicatore", 14.8f);
        PlayerPrefs.SetInt("Crediti", 20000);
        Engine.Frame();
        Tocca(limite);
        Tocca(durata);
        Assert.Equal(10000000, PlayerPrefs.GetInt("LimiteMoltiplicatore"));
        Assert.Equal(15f, PlayerPrefs.GetFloat("DurataMoltiplicatore"));
        Assert.Equal(20000 - 16384 - 96, PlayerPrefs.GetInt("Crediti"));
        Assert.False(limite.activeSelf);
        Assert.False(durata.activeSelf);
    }

    // A tap in the shop's first frame, before the button at its cap is hidden, buys nothing.
    [Theory]
    [InlineData("AumentaMoltiplicatore")]
    [InlineData("AumentaDurata")]
    public void AltroAlLimiteNonAddebita(string bottone)
    {
        // Both caps are stored before any frame runs, so the tap lands while the button is still
        // active; credits, limit and play count must stay as set.
        NegozioAltro();
        PlayerPrefs.SetInt("LimiteMoltiplicatore", 10000000);
        PlayerPrefs.SetFloat("DurataMoltiplicatore", 15);
        PlayerPrefs.SetInt("Crediti", 20000);
        Tocca(GameObject.Find(bottone));
        Assert.Equal(20000, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(10000000, PlayerPrefs.GetInt("LimiteMoltiplicatore"));
        Assert.Equal(0, script.GetComponent<AudioSource>().timesPlayed);
    }

    GameObject NegozioSfondi()
    {
        Telecamera();
        var script = new GameObject("Script");
        var sfondi = Con<AcquistaSfondi>(script);
        // Background 0 is owned after the first frame without being bought; background 1 costs 100
        // and background 2 costs 200.
        sfondi.costo1 = 100;
        sfondi.costo2 = 200;
        Con<AudioSource>(script);
        for (int i = 0; i < 3; i++)
        {
            var sfondo = new GameObject("Sfondo" + i);
            Bottone("RettangoloAcquista", i * 2, 0, sfondo);
            // GameObject.Find skips inactive objects, so Tema0 being found and Tema1 not shows
            // each theme follows whether its background is owned.
            Con<DisattivaSeTemaNonComprato>(new GameObject("Tema" + i)).transform.parent = sfondo.transform;
        }
        return script;
    }

    [Fact]
    public void SfondoCompratoEScrittoAcquistato()
    {
        GameObject script = NegozioSfondi();
        var cornice = new GameObject("Cornice");
        cornice.transform.parent = GameObject.Find("Sfondo1").transform;
        var etichetta = new GameObject("Etichetta");
        etichetta.transform.parent = cornice.transform;
        Con<TextMesh>(etichetta);
        var lingua = Con<Multilingua>(etichetta);
        lingua.italiano = "Compra";
        lingua.inglese = "Buy";
        // The label shows its Multilingua text until its background is bought, then Acquistato or
        // Purchased according to Lingua.
        Con<ScriviAcquistato>(etichetta);
        PlayerPrefs.SetInt("Lingua", 1);
        PlayerPrefs.SetInt("Crediti", 150);
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Sfondo0"));
        Assert.Equal("Compra", etichetta.GetComponent<TextMesh>().text);
        Assert.NotNull(GameObject.Find("Tema0"));
        Assert.Null(GameObject.Find("Tema1"));

        Tocca(GameObject.Find("Sfondo1").transform.GetChild(0).gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("Sfondo1"));
        Assert.Equal(50, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(1, script.GetComponent<AudioSource>().timesPlayed);
        Assert.Equal("Acquistato", etichetta.GetComponent<TextMesh>().text);
        PlayerPrefs.SetInt("Lingua", 2);
        Engine.Frame();
        Assert.Equal("Purchased", etichetta.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void SfondoCompratoUnaVoltaSolaConPiuCreditiDelCosto()
    {
        NegozioSfondi();
        PlayerPrefs.SetInt("Crediti", 200);
        Engine.Frame();
        GameObject sfondo1 = GameObject.Find("Sfondo1").transform.GetChild(0).gameObject;
        GameObject sfondo2 = GameObject.Find("Sfondo2").transform.GetChild(0).gameObject;
        // 200 credits do not buy background 2, which costs 200. Background 1, costing 100, is
        // bought by the first tap, and the second tap leaves the remaining 100 untouched.
        Tocca(sfondo2);
        Assert.Equal(0, PlayerPrefs.GetInt("Sfondo2"));
        Tocca(sfondo1);
        Tocca(sfondo1);
        Assert.Equal(1, PlayerPrefs.GetInt("Sfondo1"));
        Assert.Equal(100, PlayerPrefs.GetInt("Crediti"));
    }

    /// <summary>
    /// Each tuple gives a button name, the purchase id the test pays, and the credits that payment
    /// must add, matching the aggiuntaDa values set below.
    /// </summary>
    static readonly (string bottone, string pacco, int crediti)[] pacchi =
        { ("Acquista089", "crediti089", 100), ("Acquista149", "crediti149", 200), ("Acquista389", "crediti389", 600), ("Acquista589", "crediti589", 1000) };

    void NegozioCrediti()
    {
        Telecamera();
        var script = new GameObject("Script");
        Con<Example>(script);
        var acquisti = Con<GestioneAcquisti>(script);
        acquisti.aggiuntaDa089 = 100;
        acquisti.aggiuntaDa149 = 200;
        acquisti.aggiuntaDa389 = 600;
        acquisti.aggiuntaDa589 = 1000;
        for (int i = 0; i < pacchi.Length; i++) Bottone(pacchi[i].bottone, i * 2);
        PlayerPrefs.SetInt("Crediti", 10);
        // Starting at 10 credits makes any grant made without payment visible.
        Engine.Frame();
    }

    [Fact]
    public void CreditiNonDatiSenzaPagamento()
    {
        NegozioCrediti();
        Assert.True(ExampleWindow.IsOpen);
        // Tapping every pack without paying leaves the credits, the store balance of CREDITI_ID
        // and the analytics events unchanged.
        foreach (var p in pacchi) Tocca(GameObject.Find(p.bottone));
        Engine.Frames(5);
        Assert.Equal(10, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(0, StoreInventory.GetItemBalance(MuffinRushAssets.CREDITI_ID));
        Assert.Empty(UnityAnalytics.Sent);
    }

    [Fact]
    public void CreditiAggiuntiUnaVoltaQuandoIlTestPaga()
    {
        NegozioCrediti();
        int attesi = 10;
        foreach (var p in pacchi)
        {
            Tocca(GameObject.Find(p.bottone));
            // Credits rise only once the test pays the pending purchase; the running total goes
            // 110, 310, 910 and 1910.
            SoomlaStore.PayPendingPurchase(p.pacco);
            Engine.Frames(3);
            attesi += p.crediti;
            Assert.Equal(attesi, PlayerPrefs.GetInt("Crediti"));
        }

        // The store entered again: the first visit's handler has gone with its scene.
        Carica("MenuIniziale");
        // After the reload, one paid purchase adds 100 exactly once. Analytics then holds five
        // transactions: the four earlier ones plus this one.
        NegozioCrediti();
        Tocca(GameObject.Find("Acquista089"));
        SoomlaStore.PayPendingPurchase("crediti089");
        Assert.Equal(10 + 100, PlayerPrefs.GetInt("Crediti"));
        Assert.Equal(5, UnityAnalytics.Sent.Count(e => e.StartsWith("Transaction Crediti da")));
    }
}
