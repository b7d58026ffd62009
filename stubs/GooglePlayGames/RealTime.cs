// Stand-in for Google Play Games' real-time rooms, not the service: a room lives in this process,
// with one opponent waiting on the "server". What this player sends is kept where a run can read
// it; the host plays the opponent's part (its messages, its leaving, its invitations).
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
        public string InvitationId { get; }
        public Invitation(string invitationId) { InvitationId = invitationId; }
    }

    public class Participant
    {
        public string ParticipantId { get; }
        public Participant(string participantId) { ParticipantId = participantId; }
    }

    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public class RealTimeClient
    {
        public const string SelfId = "self", OpponentId = "opponent";
        RealTimeMultiplayerListener listener;
        string pendingInvitation;

        /// <summary>Not in the plug-in: each message sent to the room, in order, as the opponent gets it.</summary>
        public List<(bool reliable, byte[] data)> Sent { get; } = new List<(bool reliable, byte[] data)>();

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener); }

        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener); }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
        {
            if (invitationId == pendingInvitation) pendingInvitation = null;
            Join(listener);
        }

        /// <summary>Joins the pending invitation, or fails when there is none.</summary>
        public void AcceptFromInbox(RealTimeMultiplayerListener listener)
        {
            if (pendingInvitation == null) listener.OnRoomConnected(false);
            else AcceptInvitation(pendingInvitation, listener);
        }

        public void SendMessageToAll(bool reliable, byte[] data) { Sent.Add((reliable, data)); }

        public void LeaveRoom()
        {
            RealTimeMultiplayerListener left = listener;
            listener = null;
            if (left != null) left.OnLeftRoom();
        }

        public List<Participant> GetConnectedParticipants()
        {
            var participants = new List<Participant>();
            if (listener != null) participants.AddRange(new[] { GetSelf(), new Participant(OpponentId) });
            return participants;
        }

        public Participant GetSelf() { return new Participant(SelfId); }

        /// <summary>Not in the plug-in: the opponent sends this player a message.</summary>
        public void DeliverFromOpponent(byte[] data, bool reliable)
        {
            listener.OnRealTimeMessageReceived(reliable, OpponentId, data);
        }

        /// <summary>Not in the plug-in: the opponent leaves the room.</summary>
        public void DisconnectOpponent() { listener.OnPeersDisconnected(new[] { OpponentId }); }

        /// <summary>Not in the plug-in: an opponent invites this player; the invitation waits in the inbox.</summary>
        public void SendInvitation(string invitationId)
        {
            pendingInvitation = invitationId;
            PlayGamesPlatform.Instance.invitationDelegate?.Invoke(new Invitation(invitationId), false);
        }

        void Join(RealTimeMultiplayerListener listener)
        {
            this.listener = listener;
            listener.OnRoomSetupProgress(50);
            listener.OnRoomConnected(true);
            listener.OnPeersConnected(new[] { OpponentId });
        }

        internal void ResetStandIn()
        {
            listener = null;
            pendingInvitation = null;
            Sent.Clear();
        }
    }
}
