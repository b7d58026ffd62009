/// <summary>
/// A lobby screen that shows MultiplayerController's status and hides once the room connects.
/// </summary>
public interface MPLobbyListener {
	void SetLobbyStatusMessage(string message);
	void HideLobby();
}
