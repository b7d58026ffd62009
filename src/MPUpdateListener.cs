/// <summary>
/// Told by MultiplayerController of each score update from the opponent.
/// </summary>
public interface MPUpdateListener {
	void UpdateReceived(string senderId, int punti, bool perso);
}
