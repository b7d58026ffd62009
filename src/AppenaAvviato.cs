using UnityEngine;

/// <summary>
/// The launch sign-in to Google Play Games, once per launch ("EvitaConnessione" is reset by
/// SelezioneLingua); "FallitoCollegamento" remembers whether it failed, for EsciDopoConnessione.
/// </summary>
public class AppenaAvviato : MonoBehaviour {

	public void Awake () {
		if (PlayerPrefs.GetInt("EvitaConnessione") == 0) {
			PlayerPrefs.SetInt("EvitaConnessione", 1);
			// Reading the controller the first time configures and activates Google Play Games.
			_ = MultiplayerController.Instance;
			Social.localUser.Authenticate(success => {
				if (success) {
					PlayerPrefs.SetInt("FallitoCollegamento", 0);
				} else {
					PlayerPrefs.SetInt("FallitoCollegamento", 1);
				}
			});
		}
	}
}
