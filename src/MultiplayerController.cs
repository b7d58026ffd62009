/*
 * Wraps the Google Play Games real-time multiplayer API as a lazily created singleton. Sign-in
 * leads to a quick-match room, and the plugin then calls back the listener methods here as the
 * room sets up, connects and exchanges messages. Every outgoing message is built in one shared
 * byte list and starts with a protocol byte and an opcode character; the receiver reads the
 * opcode, and for 'U' it uses the message length to tell the two kinds apart. Results reach other
 * code through public fields, a lobby listener, an update listener and PlayerPrefs keys. Status
 * text follows the "Lingua" pref, where 1 shows Italian and 2 English.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;
using System;

public class MultiplayerController : RealTimeMultiplayerListener
{
    private static MultiplayerController _instance = null;
    private uint minimumOpponents = 1;
    private uint maximumOpponents = 1;
    private uint gameVariation = 0;
    public MPLobbyListener lobbyListener = null;
    public string stato = string.Empty;
    /// <summary>
    /// Shared buffer reused by every send method; each one clears it first, so a message must be
    /// fully built and sent before another send starts.
    /// </summary>
    private List<byte> _updateMessage;
    public MPUpdateListener updateListener;
    private byte _protocolVersion = 1;
    /// <summary>
    /// Expected length of a score update: 2 header bytes, 1 bool byte and 4 int bytes give 7.
    /// SendMyUpdate stores the same value here.
    /// </summary>
    private int _updateMessageLength = 7;
    public string nomeAvversario = string.Empty;
    public string idAvv = "Boh";
    public bool avversarioPronto=false;
    public bool avversarioInGioco=false;
    public bool avversarioPronto2 = false;
    public bool invito = false;
    public bool invitato = false;
    public bool uscito;

    /// <summary>
    /// Sends a 3-byte 'I' message reliably: version, 'I' and one bool byte. The receiver sets
    /// avversarioInGioco from it.
    /// </summary>
    public void InGioco(bool inGioco)
    {
        _updateMessage.Clear();
        _updateMessage.Add(_protocolVersion);
        _updateMessage.Add((byte)'I');
        _updateMessage.AddRange(BitConverter.GetBytes(inGioco));
        byte[] messageToSend = _updateMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    private MultiplayerController()
    {
        // The invitation delegate has to be in the configuration before InitializeInstance and
        // Activate, so incoming invitations reach OnInvitationReceived.
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().WithInvitationDelegate(OnInvitationReceived).Build();
            PlayGamesPlatform.InitializeInstance(configuration);
        _updateMessage = new List<byte>(_updateMessageLength);


        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public List<Participant> GetAllPlayers()
    {
        return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
    }

    public string GetMyParticipantId()
    {
        return PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;
    }

    /// <summary>
    /// Created on first access, and the constructor activates the platform, so the first read of
    /// Instance also initialises Play Games.
    /// </summary>
    public static MultiplayerController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MultiplayerController();
            }
            return _instance;
        }
    }

    public void OnParticipantLeft(Participant participant)
    {
    }

    /// <summary>
    /// Layout is version, 'U', the bool byte at offset 2 and the int at offset 3 in platform byte
    /// order, 7 bytes in all. The receiver accepts a 'U' as a score update only at that length.
    /// </summary>
    public void SendMyUpdate(int puntiMandati, bool perso)
    {
        _updateMessage.Clear();
        _updateMessage.Add(_protocolVersion);
        _updateMessage.Add((byte)'U');
        _updateMessage.AddRange(BitConverter.GetBytes(perso));
        _updateMessage.AddRange(BitConverter.GetBytes(puntiMandati));

        byte[] messageToSend = _updateMessage.ToArray();
        _updateMessageLength = messageToSend.Length;

        // send unreliable, because only the newest update is meaningful
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
    }

    /// <summary>
    /// Reuses opcode 'U' but carries a 4-byte float, so the message is 6 bytes; the receiver uses
    /// that length to tell it from a score update and sets avversarioPronto when the float equals
    /// 123123.
    /// </summary>
    public void MandaPronto() //Indico all'avversario che sono pronto e gli CHIEDO se e' pronto.
    {
        float segnalePronto = 123123;
        _updateMessage.Clear();
        _updateMessage.Add(_protocolVersion);
        _updateMessage.Add((byte)'U');
        _updateMessage.AddRange(BitConverter.GetBytes(segnalePronto));
        byte[] messageToSend = _updateMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    public void MandaNome()//Indico all'avversario il mio nome da visualizzare.
    {
        _updateMessage.Clear();
        _updateMessage.Add(_protocolVersion);
        _updateMessage.Add((byte)'N');

        // The receiver skips these 4 marker bytes after the 2-byte header.
        float marcatore = 12;

        _updateMessage.AddRange(BitConverter.GetBytes(marcatore));

        // BitConverter turns each char into its 2 bytes, so the payload is UTF-16 in platform byte
        // order, which the receiver decodes with Encoding.Unicode. For example, a three-letter
        // name gives a 12-byte message.
        char[] charArray = Social.localUser.userName.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            _updateMessage.AddRange(BitConverter.GetBytes(charArray[i]));
        }

        byte[] messageToSend = _updateMessage.ToArray();
        // send reliable, because the name is sent only once
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    /// <summary>
    /// When the user is not signed in, matchmaking starts only inside the callback, after a
    /// successful authentication. When already signed in, it starts at once after the greeting.
    /// </summary>
    public void SignInAndStartMPGame()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    // This branch greets in Italian whatever "Lingua" holds.
                    ShowMPStatus("Connesso ! Benvenuto " + Social.localUser.userName);

                    // Sign-in occurred; start game

                    StartMatchMaking();

                }
                else
                {
                    // Sign-in failed
                    ShowMPStatus("Oh... we're not signed in.");
                }
            });
        }
        else
        {
            if (PlayerPrefs.GetInt("Lingua") == 1)
            {
                ShowMPStatus("Connesso ! Benvenuto " + Social.localUser.userName);
            }
                if (PlayerPrefs.GetInt("Lingua") == 2)
            {
                ShowMPStatus("Connected ! Welcome " + Social.localUser.userName);
            }
            // Already signed in
            StartMatchMaking();
        }
    }

    /// <summary>
    /// Passing true requests silent sign-in with no UI. Unlike SignInAndStartMPGame, this only
    /// greets and never starts matchmaking.
    /// </summary>
    public void TrySilentSignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("Lingua") == 1)
                    {
                        ShowMPStatus("Connesso ! Benvenuto " + Social.localUser.userName);
                    }

                        if (PlayerPrefs.GetInt("Lingua") == 2)
                    {
                        ShowMPStatus("Connected ! Welcome " + Social.localUser.userName);
                    }
                }
                else
                {
                    // Sign-in failed
                    ShowMPStatus("Oh... we're not signed in.");
                }
                }, true);
        }
        else
        {
            if (PlayerPrefs.GetInt("Lingua") == 1)
            {
                ShowMPStatus("Connesso ! Benvenuto " + Social.localUser.userName);
            }
                if (PlayerPrefs.GetInt("Lingua") == 2)
            {
                ShowMPStatus("Connected ! Welcome " + Social.localUser.userName);
            }
        }
    }

    /// <summary>
    /// This controller is passed as listener, so the outcome arrives through OnRoomSetupProgress,
    /// OnRoomConnected and the peer callbacks. The status text is set only after the call returns.
    /// </summary>
    private void StartMatchMaking()
    {
        // create a room and listen for a match
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(
            minimumOpponents, maximumOpponents, gameVariation, this);

        if (PlayerPrefs.GetInt("Lingua") == 1)
        {
            ShowMPStatus("Mi connetto al server...");
        }

        if (PlayerPrefs.GetInt("Lingua") == 2)
        {
            ShowMPStatus("Connecting to the server...");
        }
    }


    /// <summary>
    /// The percent is not used; each progress call just resets the status. The invite lines come
    /// after the language line and replace it, and when both flags are set, invitato's message is
    /// the one left.
    /// </summary>
    public void OnRoomSetupProgress(float percent)
    {
        if (PlayerPrefs.GetInt("Lingua") == 1)
        {
            ShowMPStatus("Cerco un altro giocatore...");
        }
        if (PlayerPrefs.GetInt("Lingua") == 2)
        {
            ShowMPStatus("Searching for a player...");
        }

        if (invito)
        {
            ShowMPStatus("In attesa che l'avversario accetti l'invito...");
        }

        if (invitato)
        {
            ShowMPStatus("Accetto l'invito...");
        }
    }

    /// <summary>
    /// Single sink for status text. It logs the message, stores it in stato for code that polls it,
    /// and forwards it to the lobby listener while one is set.
    /// </summary>
    public void ShowMPStatus(string message)
    {
        UnityEngine.Debug.Log(message);

        stato = message;


        if (lobbyListener != null)
        {
            lobbyListener.SetLobbyStatusMessage(message);
        }
    }



    /// <summary>
    /// "Connesso!" is shown before the success test. On failure it is replaced at once by the error
    /// text, or by an empty status when invito or invitato is set.
    /// </summary>
    public void OnRoomConnected(bool success)
    {
        ShowMPStatus("Connesso!");

        if (success)
        {
            uscito = false;
            //FINALMENTE COLLEGATO CON UN AVVERSARIO ! UI !!!
            PlayerPrefs.SetString("IDavversario", string.Empty); //Quando si entra in una nuova stanza, imposto a vuoto quello che riempio dopo.
            PlayerPrefs.SetString("NomeAvversario", string.Empty);

            // The match counter and the six score slots are reset to "-" so a new room starts with
            // an empty scoreboard; received scores are later written into the "PartitaOnlineSuo"
            // slots.
            PlayerPrefs.SetInt("NumeroPartitaOnline", 0);
            PlayerPrefs.SetString("PartitaOnlineSuo3", "-");
            PlayerPrefs.SetString("PartitaOnlineSuo2", "-");
            PlayerPrefs.SetString("PartitaOnlineSuo1", "-");
            PlayerPrefs.SetString("PartitaOnlineMio1", "-");
            PlayerPrefs.SetString("PartitaOnlineMio2", "-");
            PlayerPrefs.SetString("PartitaOnlineMio3", "-");

            // The lobby, when one is listening, is hidden; the listener is cleared so later status
            // messages do not reach a hidden lobby.
            if (lobbyListener != null)
            {
                lobbyListener.HideLobby();
            }
            lobbyListener = null;

            // The online scene loads here whatever scene is current.
            Application.LoadLevel("SchermataOnline");
        }
        else
        {
            // show error message
            if (PlayerPrefs.GetInt("Lingua") == 1)
            {
                ShowMPStatus("Errore, riavvia la modalità online!");
            }
                if (PlayerPrefs.GetInt("Lingua") == 2)
            {
                ShowMPStatus("Error, re-launch online mode!");
            }

            if (invito)
            {
                ShowMPStatus(string.Empty);
            }

            if (invitato)
            {
                ShowMPStatus(string.Empty);
            }
        }
    }

    /// <summary>
    /// Marks the session as ended through uscito and returns NumeroPartitaOnline to 0.
    /// </summary>
    public void OnLeftRoom()
    {
        PlayerPrefs.SetInt("NumeroPartitaOnline", 0);
        uscito = true;
    }

    public void OnPeersConnected(string[] participantIds)
    {

        foreach (string participantId in participantIds)
        {
            ShowMPStatus("Player " + participantId + " has joined.");
        }

        // A peer joining moves the player from the selection scene to the online scene; from any
        // other scene only the status changes.
        if (Application.loadedLevelName == "SceltaOnline")
        {
            Application.LoadLevel("SchermataOnline");
        }
    }

    public void OnPeersDisconnected(string[] participantIds)
    {
        foreach (string participantId in participantIds)
        {
            ShowMPStatus("Player " + participantId + " has left.");
        }

        // Any peer leaving makes this player leave the room too.
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();

        uscito = true;
    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        // Parse out the opcode (second byte)...
        if (data == null || data.Length < 2)
        {
            return;
        }
        // Messages shorter than 2 bytes are dropped above. The version byte at index 0 is not
        // checked.
        char messageType = (char)data[1];

        // Only a 'U' of exactly _updateMessageLength bytes (7) is a score update; the extra bound
        // keeps ToInt32 at offset 3 inside the array.
        if (messageType == 'U' && data.Length == _updateMessageLength && data.Length >= 3 + sizeof(int))
        {
            bool perso = System.BitConverter.ToBoolean(data, 2);
            int puntiMandati = System.BitConverter.ToInt32(data, 3);
            ShowMPStatus(perso + " " + puntiMandati);
            if (updateListener != null)
            {
                updateListener.UpdateReceived(senderId, puntiMandati, perso);
            }
            // The score goes into the slot numbered by NumeroPartitaOnline; for example, counter 2
            // writes "PartitaOnlineSuo2". "N0" formats it with group separators and no decimals,
            // following the current culture.
            PlayerPrefs.SetString("PartitaOnlineSuo" + PlayerPrefs.GetInt("NumeroPartitaOnline"), puntiMandati.ToString("N0"));
        }

        // The 6-byte 'U' is the ready signal from MandaPronto.
        if (messageType == 'U' && data.Length == 6)
        {
            float segnalePronto = System.BitConverter.ToSingle(data, 2);
            if (segnalePronto == 123123)
            {
                avversarioPronto = true;
            }
        }

        if (messageType == 'I' && data.Length == 3)
        {
            bool inGioco = System.BitConverter.ToBoolean(data, 2); //avversario e' in gioco
            if (inGioco)
            {
                avversarioInGioco = true;
            }
            else
            {
                avversarioInGioco = false;
            }
        }



        if (messageType == 'N')
        {
            // The name is UTF-16, after the 2-byte header and the 4-byte marker.
            string s = System.Text.Encoding.Unicode.GetString(data, 2 + sizeof(float), data.Length - 2 - sizeof(float));

            // Stored for scenes to display; OnRoomConnected cleared this key when the room opened.
            PlayerPrefs.SetString("NomeAvversario", s);
        }

        // 'Z' carries an ASCII string after the 2-byte header. An empty string leaves the stored
        // avatar value unchanged.
        if (messageType == 'Z')
        {
            string s = System.Text.Encoding.ASCII.GetString(data);
            s = s.Remove(0, 2);
            if (s != string.Empty)
            {
                PlayerPrefs.SetString("URLAvatarAvversario", s);
            }
        }

        // 'L' changes scene only while the player is still on the selection scene.
        if(messageType == 'L' && Application.loadedLevelName == "SceltaOnline")
        {
            Application.LoadLevel("SchermataOnline");
        }

    }

    /// <summary>
    /// An invitation is accepted through the plugin, which connects the room.
    /// </summary>
    public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
        // shouldAutoAccept is not consulted, so every invitation is accepted with this controller
        // as the room listener.
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitation.InvitationId, this);
    }

}
