/*
 * Exercises the login menu end to end. The constructor sets a user id and first name in
 * environment variables. Menu builds one scene holding the login component, its log button, the
 * logged and not-logged objects, the score list with its entry template, and a picture holder.
 * Each test taps the log button or calls the component directly, then checks the active objects,
 * PlayerPrefs keys and what FB recorded. The Lingua preference, set before Menu, picks the
 * language of the greeting and of shared posts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTest : Scena
{
    public FacebookTest()
    {
        // Environment variables outlive a single test, so every test here sees the same id; the
        // share test expects it back as 42 inside the posted link.
        Environment.SetEnvironmentVariable("FB_USER_ID", "42");
        Environment.SetEnvironmentVariable("FB_FIRST_NAME", "Giulia");
    }

    static FacebookLogIn Menu()
    {
        FacebookLogIn fb = null;
        // Setup runs inside Engine.Scene, so the later scene change can be checked: Script must
        // vanish while Contenitore stays the same object.
        Engine.Scene(() =>
        {
            Telecamera();
            var script = new GameObject("Script");
            Con<AudioSource>(script);
            Con<AppenaAvviato>(script);
            Con<GestisciLerp>(script);
            Con<FaiPartitePartita>(script);
            fb = Con<FacebookLogIn>(script);
            fb.bottoneLog = Bottone("Log", 0);
            fb.oggettoLoggato = new GameObject("Loggato");
            fb.oggettoNonloggato = new GameObject("NonLoggato");
            fb.ScoreScrollList = new GameObject("Lista");
            fb.ScoreEntryPanel = new GameObject("Voce");
            // The entry template needs children named FriendName, FriendScore and FriendAvatar,
            // which the score test finds under each list entry.
            Con<Text>(new GameObject("FriendName")).transform.parent = fb.ScoreEntryPanel.transform;
            Con<Text>(new GameObject("FriendScore")).transform.parent = fb.ScoreEntryPanel.transform;
            Con<Image>(new GameObject("FriendAvatar")).transform.parent = fb.ScoreEntryPanel.transform;
            Con<ContieniImmagineFB>(new GameObject("Contenitore"));
        });
        // One frame lets the components start; the first assertions expect only the not-logged
        // object to be active.
        Engine.Frame();
        return fb;
    }

    [Fact]
    public void AccessoConProfiloCheRestaEPostInLingua()
    {
        PlayerPrefs.SetInt("Lingua", 2);
        FacebookLogIn fb = Menu();
        Assert.True(fb.oggettoNonloggato.activeSelf);
        Assert.False(fb.oggettoLoggato.activeSelf);
        Tocca(fb.bottoneLog);
        Assert.True(fb.oggettoLoggato.activeSelf);
        Assert.False(fb.oggettoNonloggato.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("EvitaConnessione"));
        var contenitore = GameObject.Find("Contenitore").GetComponent<ContieniImmagineFB>();
        Assert.Equal(128, contenitore.immagineFB.texture.width);
        Assert.Equal("Welcome Giulia", contenitore.testo);

        // After Carica the picture and greeting must have survived with their holder, while the
        // menu's Script object is gone.
        Carica("Infinito");
        Assert.Same(contenitore.gameObject, GameObject.Find("Contenitore"));
        Assert.Null(GameObject.Find("Script"));
        // fb is called after its object has left the scene; the post must still carry the id from
        // the constructor.
        fb.ShareWithFriends();
        fb.InviteYourFriends();
        Assert.Equal(new[] { "http://apps.facebook.com/0/?challenge_brag=42", "Check this game out!" }, FB.Posts[0].Take(2));
        Assert.Equal("What an amazing game!", FB.Requests[0][0]);
    }

    [Fact]
    public void PunteggiInElencoConIPunti()
    {
        FacebookLogIn fb = Menu();
        Tocca(fb.bottoneLog);
        fb.SetScore(1234);
        fb.QueryScores();
        // Two queries must still leave a single entry, so a repeated query adds no duplicates;
        // 1234 is expected as 1.234, with a dot grouping thousands.
        fb.QueryScores();
        Engine.Frame();
        Transform voce = Assert.Single(fb.ScoreScrollList.transform.Cast<Transform>());
        Assert.Equal("Giulia", voce.Find("FriendName").GetComponent<Text>().text);
        Assert.Equal("1.234", voce.Find("FriendScore").GetComponent<Text>().text);
        Assert.Equal(128, voce.Find("FriendAvatar").GetComponent<Image>().sprite.texture.height);
    }

    [Fact]
    public void ImmagineRichiestaDiNuovoSeFallisce()
    {
        PlayerPrefs.SetInt("Lingua", 1);
        FacebookLogIn fb = Menu();
        // Two failing calls still end with a picture and FailingCalls back at 0, so a failed
        // request is repeated until it succeeds.
        FB.FailingCalls = 2;
        Tocca(fb.bottoneLog);
        var contenitore = GameObject.Find("Contenitore").GetComponent<ContieniImmagineFB>();
        Assert.NotNull(contenitore.immagineFB);
        Assert.Equal("Benvenuto Giulia", contenitore.testo);
        Assert.Equal(0, FB.FailingCalls);

        // A lasting failure is asked again three times, not for ever.
        contenitore.immagineFB = null;
        FB.FailingCalls = 10;
        fb.FBlogin();
        Assert.Null(contenitore.immagineFB);
        // Eight of the ten queued failures are used up and the picture stays null, so the retries
        // stop before the failures run out.
        Assert.Equal(2, FB.FailingCalls);
    }

    [Fact]
    public void PunteggioCondivisoInLingua()
    {
        Telecamera();
        GameObject condividi = Bottone("Condividi", 0);
        Con<CondividiPunteggio>(condividi);
        PlayerPrefs.SetInt("Lingua", 1);
        PlayerPrefs.SetInt("UltimaPartita", 1234567);
        Tocca(condividi);
        // Lingua 1 gives the Italian text, with 1234567 grouped by dots; under Lingua 2 the string
        // key is shown unformatted, so once set it takes the place of UltimaPartita.
        Assert.Equal("Ho raggiunto 1.234.567 punti nella modalità Infinito!", FB.Posts[0][1]);
        PlayerPrefs.SetInt("Lingua", 2);
        PlayerPrefs.SetString("SalvataggioPuntiStringaInfUltima", "3000000000");
        Tocca(condividi);
        Assert.Equal("I reached 3000000000 points in Unlimited mode!", FB.Posts[1][1]);
    }
}
