using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.UI;

/// <summary>
/// Online menu: quick match, invite, or open received invitations, with the status text taken from
/// the multiplayer controller.
/// </summary>
public class ScegliModalitaOnline : MonoBehaviour, MPLobbyListener {
	public GameObject veloce;
	public GameObject invita;
	public GameObject guardaInviti;
	private GameObject[] tutto;
	private string livello=string.Empty;
	public GameObject testo;
	public float timer=0.5f;
	public bool invito;
	Invitation mIncomingInvitation;
	
	public void SetLobbyStatusMessage(string message) {
	}
	
	public void HideLobby(){
		
	}
	// Use this for initialization
	void Start () {
		// The controller's flags and listener are reset on every entry so state from an earlier
		// lobby does not carry over.
		MultiplayerController.Instance.stato=string.Empty;
		MultiplayerController.Instance.lobbyListener=this;
		MultiplayerController.Instance.invitato=false;
		MultiplayerController.Instance.invito=false;
		tutto=FindObjectsOfType<GameObject>();

		// create a builder for the configuration object
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			// registers a callback to handle game invitations received while the game is not running.
			.WithInvitationDelegate(OnInvitationReceived)
			// build the configuration
			.Build();
		
		// Applies the configuration to the the Play Games Platform
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesPlatform.Activate();
	}
	// handle the callback to handle game invitations received while the game is not running.
	public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept) {
		// Both branches accept the invitation and open the online scene, so shouldAutoAccept does
		// not change the result.
		if (shouldAutoAccept) {
			// get rolling with the connection to the room
			PlayGamesPlatform.Instance.RealTime.AcceptInvitation(
				invitation.InvitationId,
				MultiplayerController.Instance);
			Application.LoadLevel("SchermataOnline");
		} else {
			
			PlayGamesPlatform.Instance.RealTime.AcceptInvitation(
				invitation.InvitationId,
				MultiplayerController.Instance
				);
			
			Application.LoadLevel("SchermataOnline");
		}
	}
	
	// Update is called once per frame

	void Update () {
		testo.GetComponent<TextMesh>().text=MultiplayerController.Instance.stato;
		// The scene change waits for timer to run out after a choice, which gives the exit effects
		// and sound time to play.
		if(livello!=string.Empty){
			timer-=Time.deltaTime;
		}
		if(timer<0){
			Application.LoadLevel(livello);
		}
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.gameObject==veloce){
					// Objects are looked up again on each tap, because the list taken in Start may
					// hold objects that no longer exist.
					tutto=FindObjectsOfType<GameObject>();
					for(int i=0;i<tutto.Length;i++){
						if(tutto[i].GetComponent<LerpIniziale>()!=null){
							tutto[i].GetComponent<LerpIniziale>().Scambia();
						}
					}
					livello="Online";
					if(GetComponent<AudioSource>()!=null){
						GetComponent<AudioSource>().Play();
					}
					MultiplayerController.Instance.invito=false;
					MultiplayerController.Instance.invitato=false;
					// Leaves any open room before quick play, so an earlier invitation room is not
					// kept.
					PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				}
				if(hit.collider.gameObject==invita){
					GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
					PlayGamesPlatform.Activate();
					// One to one opponents picked from the invitation screen, with variant 0.
					PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(
						1,
						1,
						0,
						MultiplayerController.Instance);
					// Lingua 1 shows Italian text and 2 shows English; any other value shows
					// nothing.
					if(PlayerPrefs.GetInt("Lingua")==1){
						MultiplayerController.Instance.ShowMPStatus("Attendi...");
					}
					if(PlayerPrefs.GetInt("Lingua")==2){
						MultiplayerController.Instance.ShowMPStatus("Wait...");
					}
					MultiplayerController.Instance.invito=true;
					MultiplayerController.Instance.invitato=false;
				}
				if(hit.collider.gameObject==guardaInviti){
					MultiplayerController.Instance.invitato=true;
					MultiplayerController.Instance.invito=false;
					PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(MultiplayerController.Instance);
					if(PlayerPrefs.GetInt("Lingua")==1){
						MultiplayerController.Instance.ShowMPStatus("Attendi...");
					}
					if(PlayerPrefs.GetInt("Lingua")==2){
						MultiplayerController.Instance.ShowMPStatus("Wait...");
					}
				}
			}
		}
	}
}
