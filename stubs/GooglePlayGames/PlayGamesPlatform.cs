// Stand-in for Google Play Games, not the service: sign-in answers at once with a player named by
// the setting PLAY_GAMES_PLAYER (the machine's user name when unset), and the rankings only keep
// which board was asked for; nothing is drawn and nothing leaves the machine.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }
        internal InvitationReceivedDelegate invitationDelegate;

        /// <summary>Not in the plug-in: a test sets it to make sign-in fail.</summary>
        public bool RefuseSignIn;
        /// <summary>Not in the plug-in: "Leaderboard" or "Achievements", the last screen asked for.</summary>
        public string LastShownUI { get; private set; }

        public RealTimeClient RealTime { get; } = new RealTimeClient();
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }
        public string userName { get { return authenticated ? Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER") ?? Environment.UserName : string.Empty; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.invitationDelegate = configuration.invitationDelegate;
        }

        /// <summary>Makes this platform the one behind UnityEngine's Social API.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback) { Authenticate(callback, false); }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            authenticated = !RefuseSignIn;
            callback(authenticated);
        }

        public void ShowLeaderboardUI() { ShowUI("Leaderboard"); }
        public void ShowAchievementsUI() { ShowUI("Achievements"); }

        // As the plug-in does, a player who is not signed in gets no screen, only a line in the log.
        void ShowUI(string screen)
        {
            if (authenticated) LastShownUI = screen;
            else Debug.Log(screen + " UI needs an authenticated user");
        }

        internal void ResetStandIn()
        {
            authenticated = RefuseSignIn = false;
            LastShownUI = null;
            RealTime.ResetStandIn();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public struct PlayGamesClientConfiguration
    {
        internal InvitationReceivedDelegate invitationDelegate;

        public class Builder
        {
            InvitationReceivedDelegate invitationDelegate;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                this.invitationDelegate = invitationDelegate;
                return this;
            }

            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { invitationDelegate = invitationDelegate }; }
        }
    }
}
