/*
 * Drives the game's online features through scripted scenes: sign-in at launch and the window
 * after a failed attempt, the leaderboard and achievements buttons, the online lobby and
 * invitations, real-time match messages, and the connectivity probe. Each test builds a scene with
 * the Scena helpers, advances it frame by frame through Engine, and checks PlayerPrefs keys,
 * object positions and the loaded level. PlayGamesPlatform.Instance.RefuseSignIn decides whether
 * the next sign-in succeeds, and MenuPrincipale clears it after launch. Pagina points the default
 * web proxy at a local listener so the probe gets a chosen answer, and puts the old proxy back
 * when disposed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

public class OnlineTest : Scena
{
    /// <summary>
    /// The real-time room of the platform instance; tests use it to inspect sent messages, deliver
    /// messages as the opponent, drop the opponent and send invitations.
    /// </summary>
    static RealTimeClient Stanza { get { return PlayGamesPlatform.Instance.RealTime; } }

    /// <summary>The main menu at launch, with its sign-in.</summary>
    static void MenuPrincipale(bool rifiuta)
    {
        // Set before the scene is built so that it governs the sign-in made at launch; the test at
        // 33-34 finds the user already authenticated once this call returns.
        PlayGamesPlatform.Instance.RefuseSignIn = rifiuta;
        Engine.Scene(() =>
        {
            Telecamera();
            Con<AppenaAvviato>(new GameObject("Script"));
        });
        // Cleared afterwards, so any later tap that signs in succeeds unless a test refuses again.
        PlayGamesPlatform.Instance.RefuseSignIn = false;
    }

    [Fact]
    public void AccessoUnaVoltaPerAvvio()
    {
        MenuPrincipale(false);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("EvitaConnessione"));
        Assert.Equal(0, PlayerPrefs.GetInt("FallitoCollegamento"));
        var finestra = new GameObject("Finestra");
        finestra.transform.position = new Vector3(-9, 0, 0);
        // The window starts off screen at x = -9; after a successful launch sign-in it must stay
        // there through 30 frames.
        Con<EsciDopoConnessione>(finestra);
        Engine.Frames(30);
        Assert.Equal(-9f, finestra.transform.position.x);

        Carica("MenuIniziale");
        // Launches again with sign-in refused, yet the failure key stays 0, so the second menu
        // recorded no failed attempt.
        MenuPrincipale(true);
        Assert.Equal(0, PlayerPrefs.GetInt("FallitoCollegamento"));
    }

    [Fact]
    public void FinestraDiAccessoDopoUnFallimento()
    {
        MenuPrincipale(true);
        Assert.False(Social.localUser.authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("FallitoCollegamento"));
        var finestra = new GameObject("Finestra");
        finestra.transform.position = new Vector3(-9, 0, 0);
        Con<EsciDopoConnessione>(finestra);
        GameObject no = Bottone("NoPlay", 0, 5);
        GameObject connetti = Bottone("Connetti", 2, 5);
        // ConnettiSePremuto is given its own button object to react to.
        Con<ConnettiSePremuto>(connetti).bottone = connetti;
        Engine.Frames(50);
        // Within 50 frames the window must have slid from -9 to past -0.5.
        Assert.True(finestra.transform.position.x > -0.5f);

        PlayGamesPlatform.Instance.RefuseSignIn = true;
        // Sign-in is still refused here, so tapping NoPlay must send the window back below -8.5
        // without setting SaltaFinestraGooglePlay.
        Tocca(no);
        Engine.Frames(50);
        Assert.True(finestra.transform.position.x < -8.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("SaltaFinestraGooglePlay"));
        PlayGamesPlatform.Instance.RefuseSignIn = false;
        Tocca(connetti);
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void ClassificheSoloAChiHaFattoLAccesso()
    {
        MenuPrincipale(true);
        var audio = Con<AudioSource>(new GameObject("Audio"));
        Con<Classifiche>(new GameObject("Classifiche")).audioMini = audio.gameObject;
        GameObject classifica = Bottone("ClassificaGoogle", 0);
        GameObject obiettivi = Bottone("Obiettivi", 2);
        PlayGamesPlatform.Instance.RefuseSignIn = true;
        // While sign-in is refused, a tap neither signs in nor shows any UI; a tap that does sign
        // in still shows nothing until the next tap.
        Tocca(classifica);
        Assert.False(Social.localUser.authenticated);
        Assert.Null(PlayGamesPlatform.Instance.LastShownUI);
        PlayGamesPlatform.Instance.RefuseSignIn = false;
        Tocca(obiettivi);
        Assert.True(Social.localUser.authenticated);
        Assert.Null(PlayGamesPlatform.Instance.LastShownUI);
        Tocca(classifica);
        Assert.Equal("Leaderboard", PlayGamesPlatform.Instance.LastShownUI);
        Tocca(obiettivi);
        Assert.Equal("Achievements", PlayGamesPlatform.Instance.LastShownUI);
        // Four taps, four plays of the tap sound, whether or not a UI opened.
        Assert.Equal(4, audio.timesPlayed);
    }

    static ScegliModalitaOnline Lobby()
    {
        Carica("SceltaOnline");
        Telecamera();
        var script = new GameObject("Script");
        Con<AudioSource>(script);
        var lobby = Con<ScegliModalitaOnline>(script);
        lobby.testo = Con<TextMesh>(new GameObject("Testo")).gameObject;
        lobby.veloce = Bottone("Veloce", 0);
        lobby.invita = Bottone("Invita", 2);
        lobby.guardaInviti = Bottone("Inviti", 4);
        // One frame runs before returning, so the lobby has updated once before the caller taps.
        Engine.Frame();
        return lobby;
    }

    [Fact]
    public void PartitaOnlineEMessaggiLettiComeMandati()
    {
        Lobby();
        PlayerPrefs.SetInt("Lingua", 2);
        for (int i = 1; i <= 3; i++)
        {
            // Old scores of all three games are set to "5" so the assertion at 126 proves they are
            // reset to "-" when a match starts.
            PlayerPrefs.SetString("PartitaOnlineMio" + i, "5");
            PlayerPrefs.SetString("PartitaOnlineSuo" + i, "5");
        }
        MultiplayerController mp = MultiplayerController.Instance;
        mp.SignInAndStartMPGame();
        Engine.Frame();
        Assert.Equal("SchermataOnline", Application.loadedLevelName);
        Assert.Equal("Connecting to the server...", mp.stato);
        Assert.All(new[] { "Mio1", "Mio2", "Mio3", "Suo1", "Suo2", "Suo3" }, s => Assert.Equal("-", PlayerPrefs.GetString("PartitaOnline" + s)));
        Assert.Equal(2, mp.GetAllPlayers().Count);

        // The opponent's score may come before this player's first.
        PlayerPrefs.SetInt("NumeroPartitaOnline", 1);
        // A three-byte header followed by BitConverter's bytes of 4321; with NumeroPartitaOnline
        // at 1 it lands in PartitaOnlineSuo1, shown as "4,321" under the invariant culture Scena
        // sets.
        Stanza.DeliverFromOpponent(new byte[] { 1, (byte)'U', 1 }.Concat(BitConverter.GetBytes(4321)).ToArray(), false);
        Assert.Equal("4,321", PlayerPrefs.GetString("PartitaOnlineSuo1"));
        // Both flags are cleared so that 140-141 prove they were set by the messages fed back
        // below.
        mp.avversarioPronto = mp.avversarioInGioco = false;
        mp.SendMyUpdate(1234567, false);
        mp.MandaPronto();
        mp.InGioco(true);
        mp.MandaNome();
        // Every message this player sent is delivered back as the opponent's, so each must decode
        // to what was sent: the score, both flags and the own user name as the opponent's name.
        foreach (var messaggio in Stanza.Sent) Stanza.DeliverFromOpponent(messaggio.data, messaggio.reliable);
        Assert.Equal("1,234,567", PlayerPrefs.GetString("PartitaOnlineSuo1"));
        Assert.True(mp.avversarioPronto);
        Assert.True(mp.avversarioInGioco);
        Assert.Equal(Social.localUser.userName, PlayerPrefs.GetString("NomeAvversario"));

        // Dropping the opponent must flag the match as left and empty the player list.
        Stanza.DisconnectOpponent();
        Assert.True(mp.uscito);
        Assert.Empty(mp.GetAllPlayers());
    }

    [Fact]
    public void LobbyPartitaVeloceInvitoEInviti()
    {
        PlayerPrefs.SetInt("Lingua", 2);
        ScegliModalitaOnline lobby = Lobby();
        LerpIniziale animato = Animato();
        // CaricaDopo runs (int)(0.5 / 0.02) + 2 = 27 frames before it checks for the "Online"
        // level.
        CaricaDopo(lobby.veloce, 0.5f, "Online");
        Assert.True(animato.transform.position.x < -0.5f);

        lobby = Lobby();
        Tocca(lobby.guardaInviti);
        Assert.Equal("SceltaOnline", Application.loadedLevelName);
        // Looking at invitations keeps the lobby open with a waiting text until an invitation
        // arrives.
        Assert.Equal("Wait...", lobby.testo.GetComponent<TextMesh>().text);
        Assert.Empty(MultiplayerController.Instance.GetAllPlayers());
        MultiplayerController.Instance.OnInvitationReceived(new Invitation("invito1"), false);
        Engine.Frame();
        Assert.Equal("SchermataOnline", Application.loadedLevelName);
        Assert.Equal(2, MultiplayerController.Instance.GetAllPlayers().Count);

        lobby = Lobby();
        Tocca(lobby.invita);
        Assert.Equal("SchermataOnline", Application.loadedLevelName);

        Lobby();
        // An invitation from the room, with the lobby open, must still move to the match screen.
        Stanza.SendInvitation("invito2");
        Engine.Frame();
        Assert.Equal("SchermataOnline", Application.loadedLevelName);

        // An invitation on the main menu, where no lobby listens.
        Carica("MenuIniziale");
        MenuPrincipale(false);
        Stanza.SendInvitation("invito3");
        Engine.Frame();
        Assert.Equal("SchermataOnline", Application.loadedLevelName);
    }

    /// <summary>A page served on 127.0.0.1 by the test, with the probe's proxy pointed at it; none when corpo is null.
    /// A slow page answers only once rispondi is set.</summary>
    sealed class Pagina : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back at 198.
        /// </summary>
        readonly TcpListener ascolta = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The previous default proxy, put back by Dispose.
        /// </summary>
        readonly IWebProxy prima = WebRequest.DefaultWebProxy;
        public readonly string indirizzo;
        public readonly TaskCompletionSource rispondi = new TaskCompletionSource();

        public Pagina(int codice, string corpo, bool lenta = false)
        {
            // A page that is not slow answers at once, since its gate is already open.
            if (!lenta) rispondi.SetResult();
            ascolta.Start();
            indirizzo = "http://127.0.0.1:" + ((IPEndPoint)ascolta.LocalEndpoint).Port + "/";
            // As the proxy, this listener receives the probe's HTTP requests whatever host they
            // name.
            WebRequest.DefaultWebProxy = new WebProxy(indirizzo);
            if (corpo == null)
            {
                // With no body nothing listens on the port, so the probe cannot connect at all.
                ascolta.Stop();
                return;
            }
            // A whole HTTP/1.1 response with the given status, the reason text X and Connection:
            // close, so the client reads to the end of the body.
            byte[] risposta = Encoding.UTF8.GetBytes("HTTP/1.1 " + codice + " X\r\nContent-Length: " + corpo.Length + "\r\nConnection: close\r\n\r\n" + corpo);
            Task.Run(async () =>
            {
                while (true)
                {
                    // Clients are served one at a time; disposing each one closes its connection
                    // after the single reply.
                    using (TcpClient client = await ascolta.AcceptTcpClientAsync())
                    {
                        // A single read of up to 4096 bytes takes the request without parsing it.
                        await client.GetStream().ReadAsync(new byte[4096]);
                        // A slow page holds every reply here until the test completes rispondi.
                        await rispondi.Task;
                        await client.GetStream().WriteAsync(risposta);
                    }
                }
            });
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending accept fail, which ends the serving loop.
            ascolta.Stop();
            WebRequest.DefaultWebProxy = prima;
        }
    }

    static SeiOnlineDomanda Domanda(Pagina lenta = null)
    {
        Carica("Online");
        Telecamera();
        var script = new GameObject("Script");
        Con<GestisciLerp>(script);
        var domanda = Con<SeiOnlineDomanda>(script);
        domanda.online = new GameObject("Online");
        domanda.nonOnline = new GameObject("NonOnline");
        domanda.senzaConnessione = new GameObject("SenzaConnessione");
        domanda.controllo = new GameObject("Controllo");
        Bottone("Collegati", 0);
        // Forty frames let the probe start; a slow page cannot have answered yet.
        Engine.Frames(40);
        if (lenta != null)
        {
            // The frames go on while the probe waits, with the check panel up.
            Assert.True(domanda.controllo.activeSelf);
            lenta.rispondi.SetResult();
        }
        // Polls at most 500 times, sleeping 10 ms each, for the answer that arrives on another
        // thread to hide the check panel.
        for (int i = 0; i < 500 && domanda.controllo.activeSelf; i++)
        {
            Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.False(domanda.controllo.activeSelf);
        return domanda;
    }

    [Fact]
    public void PannelliOnlineSecondoConnessioneEAccesso()
    {
        MenuPrincipale(true);
        // No listener behind the proxy: the no-connection panel shows.
        using (new Pagina(200, null))
            Assert.True(Domanda().senzaConnessione.activeSelf);
        // A page without the expected marker also counts as no connection.
        using (new Pagina(200, "<html><body>Accedi alla rete del bar</body></html>"))
            Assert.True(Domanda().senzaConnessione.activeSelf);
        using (var pagina = new Pagina(404, "<html itemtype=\"http://schema.org/WebPage\">"))
            Assert.Equal(string.Empty, Domanda().GetHtmlFromUri(pagina.indirizzo));
        using (var lenta = new Pagina(200, "<html itemtype=\"http://schema.org/WebPage\">", true))
        {
            SeiOnlineDomanda domanda = Domanda(lenta);
            // Online, but sign-in was refused at launch, so the not-signed-in panel shows until
            // Collegati signs in.
            Assert.True(domanda.nonOnline.activeSelf);
            Assert.False(domanda.online.activeSelf);
            Tocca(GameObject.Find("Collegati"));
            Assert.True(domanda.online.activeSelf);
            Assert.False(domanda.nonOnline.activeSelf);
        }
    }
}
