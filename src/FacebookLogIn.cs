/*
 * Drives the Facebook side of the menu: it starts the SDK, logs the player in when the login
 * object is clicked, and switches the logged-in and logged-out objects to match. Awake, SetInit
 * and AuthCallback all pass the login state to DealWithFBMenus. When logged in, DealWithFBMenus
 * also requests the player's picture and first name, and their callbacks write into the
 * ContieniImmagineFB on the object named Contenitore. Sharing, inviting and the greeting text
 * depend on the Lingua PlayerPrefs value, 1 or 2. QueryScores rebuilds the score list from the
 * app's scores, and SetScore posts a score.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Facebook;

public class FacebookLogIn : MonoBehaviour {

	//Profilo
	public GameObject bottoneLog;
	/// <summary>
	/// Shown only while logged in; DealWithFBMenus always sets this and oggettoNonloggato to
	/// opposite states.
	/// </summary>
	public GameObject oggettoLoggato;
	public GameObject oggettoNonloggato;
	public GameObject immagineProfilo;
	public GameObject scritta;

	//Scoring
	public GameObject ScoreEntryPanel;
	/// <summary>
	/// Parent of the score rows. ScoresCallback fills it with copies of ScoreEntryPanel, which need
	/// children named FriendName and FriendScore with a Text and FriendAvatar with an Image.
	/// </summary>
	public GameObject ScoreScrollList;
	/// <summary>
	/// Parsed from the name request; only its first_name entry is read.
	/// </summary>
	private Dictionary<string, string> profile;
	private List<object> scoresList;
	public bool caricaLista;
	// How often a failed picture or name request was asked again: three times at most, so a
	// lasting failure doesn't loop.
	private int tentativiImmagine, tentativiNome;


	void Awake(){
		// FB.Init reports back through a callback, so the IsLoggedIn check below may run before it
		// has finished; SetInit repeats the check once it has.
		if(!FB.IsInitialized){
			FB.Init(SetInit,OnHideUnity);
		}
		if (FB.IsLoggedIn) {
			DealWithFBMenus (true);
		} else {
			DealWithFBMenus (false);
		}
	}

	void Update(){
		// The login button is hit-tested with a 3D physics raycast, so bottoneLog needs a Collider
		// and Camera.main needs a camera tagged MainCamera.
		if (Input.GetMouseButtonDown(0)) {
			Ray raggio = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (raggio, out hit)) {
				if (hit.collider.gameObject == bottoneLog) {
					FBlogin ();
				}
			}
		}
	}


	void SetInit(){
		Debug.Log ("Init done");
		if (FB.IsLoggedIn) {
			DealWithFBMenus (true);
			Debug.Log ("Log completed");
		} else {
			DealWithFBMenus (false);
		}
	}

	/// <summary>
	/// The SDK calls this when it hides or shows the game; a time scale of 0 freezes everything
	/// driven by scaled time until the game is shown again.
	/// </summary>
	private void OnHideUnity (bool isGameShown){
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void FBlogin (){
		// AuthCallback judges the outcome by FB.IsLoggedIn rather than by the result, so a
		// cancelled login just shows the logged-out objects.
		FB.Login ("email,public_profile,user_friends,publish_actions", AuthCallback);
	}

	void AuthCallback (FBResult result){
		if (FB.IsLoggedIn) {
			Debug.Log("Loggato");
			DealWithFBMenus (true);
		} else {
			Debug.Log ("Log fallito");
			DealWithFBMenus (false);
		}
	}

	private void DealWithFBMenus(bool isLoggedIn){
		if (isLoggedIn) {
			oggettoLoggato.SetActive (true);
			oggettoNonloggato.SetActive (false);
			// These components must sit on this same GameObject. Calling their Awake again lets
			// them react to the objects just switched on or off; FaiPartitePartita, for one,
			// re-collects the active GameObjects.
			GetComponent<AppenaAvviato> ().Awake ();
			GetComponent<GestisciLerp>().Awake();
			this.GetComponent<FaiPartitePartita> ().Awake ();

			// Each login restarts the retry budget of both requests.
			tentativiImmagine = tentativiNome = 0;
			FB.API (Util.GetPictureURL ("me", 128, 128), HttpMethod.GET, DealWithProfilePicture);
			FB.API ("/me?fields=id,first_name", HttpMethod.GET, DealWithUserName);
		} else {
			oggettoNonloggato.SetActive (true);
			oggettoLoggato.SetActive(false);
			GetComponent<AppenaAvviato> ().Awake ();
			GetComponent<GestisciLerp>().Awake();
			this.GetComponent<FaiPartitePartita> ().Awake ();
		}
	}

	void DealWithProfilePicture (FBResult result){
		// The post-increment compares the old count, so retries go out at counts 0, 1 and 2 and
		// stop once the count is 3.
		if (result.Error != null) {
			Debug.Log ("Fallito immagine");
			if (tentativiImmagine++ < 3)
				FB.API (Util.GetPictureURL ("me", 128, 128), HttpMethod.GET, DealWithProfilePicture);
			return;
		}

		// Needs an object named Contenitore in the scene; the sprite takes a 128x128 area of the
		// texture, with its pivot at the bottom-left corner.
		GameObject.Find("Contenitore").GetComponent<ContieniImmagineFB>().immagineFB = Sprite.Create (result.Texture, new Rect (0, 0, 128, 128), new Vector2 (0, 0));
	}

	void DealWithUserName (FBResult result){
		if (result.Error != null) {
			Debug.Log ("Fallito nome");
			if (tentativiNome++ < 3)
				FB.API ("/me?fields=id,first_name", HttpMethod.GET, DealWithUserName);
			return;
		}

		profile = Util.DeserializeJSONProfile (result.Text);
		// Lingua 1 gives the Italian greeting and 2 the English one; any other value leaves the
		// text unchanged.
		if (PlayerPrefs.GetInt ("Lingua") == 1) {
			GameObject.Find ("Contenitore").GetComponent<ContieniImmagineFB> ().testo = "Benvenuto " + profile ["first_name"];
		}
		if (PlayerPrefs.GetInt ("Lingua") == 2) {
			GameObject.Find ("Contenitore").GetComponent<ContieniImmagineFB> ().testo = "Welcome " + profile ["first_name"];
		}
	}

	public void ShareWithFriends(){
		// The link carries the user id, or guest when not logged in; with a Lingua other than 1 or
		// 2 nothing is posted.
		if (PlayerPrefs.GetInt ("Lingua") == 1) {
			FB.Feed (
				link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"), 
				linkName: "Dai un'occhiata a questo rompicapo", 
				linkCaption: "Che gioco fantastico!", 
				picture: "http://imageshack.com/a/img540/580/va8NGB.png" 
			);
		}
		if (PlayerPrefs.GetInt ("Lingua") == 2) {
			FB.Feed (
				link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"), 
				linkName: "Check this game out!", 
				linkCaption: "What an amazing game!", 
				picture: "http://imageshack.com/a/img540/580/va8NGB.png" 
			);
		}
	}

	public void InviteYourFriends(){
		// As with sharing, only Lingua 1 or 2 sends a request.
		if (PlayerPrefs.GetInt ("Lingua") == 1) {
			FB.AppRequest (
				message: "Che gioco fantastico!",
				title: "Dai un'occhiata a questo rompicapo"
			);
		}
		if (PlayerPrefs.GetInt ("Lingua") == 2) {
			FB.AppRequest (
				message: "What an amazing game!",
				title: "Check this game out!"
			);
		}
	}

	public void QueryScores(){
		FB.API ("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, ScoresCallback);
	}

	void ScoresCallback(FBResult result){
		if (result.Error != null) {
			Debug.Log ("Fallito punteggi");
			return;
		}
		Debug.Log("Punteggi: "+result.Text);
		scoresList = Util.DeserializeScores(result.Text);
		// Old rows are removed first. Destroy takes effect at the end of the frame, so the loop
		// over the children is not disturbed.
		foreach (Transform child in ScoreScrollList.transform){
			Destroy(child.gameObject);
		}
		foreach(object o in scoresList){
			// Each entry must be a dictionary with score and a nested user holding name and id; a
			// missing key throws and ends the callback before the remaining rows.
			var entry = (Dictionary<string,object>) o;
			var user = (Dictionary<string,object>) entry["user"];
			Debug.Log("Nome: "+ user["name"]+" - "+entry["score"]);
			GameObject scoreEntry = (GameObject) Instantiate(ScoreEntryPanel);
			scoreEntry.transform.parent = ScoreScrollList.transform;
			var FriendName = scoreEntry.transform.Find("FriendName");
			var FriendScore = scoreEntry.transform.Find("FriendScore");
			var FriendNameText = FriendName.GetComponent<Text>();
			var FriendScoreText = FriendScore.GetComponent<Text>();
			FriendNameText.text = user["name"].ToString();
			FriendScoreText.text = entry["score"].ToString();
			// The score gets group separators, then commas become dots: under a culture that
			// groups with commas, 1234567 becomes 1,234,567 and then 1.234.567.
			int punt = System.Convert.ToInt32(FriendScoreText.text);
			FriendScoreText.text = punt.ToString("N0");
			FriendScoreText.text = FriendScoreText.text.Replace(",",".");
			Transform FriendAvatar = scoreEntry.transform.Find("FriendAvatar");
			var UserAvatar = FriendAvatar.GetComponent<Image>();
			// UserAvatar is declared inside the loop, so each late picture reply fills the image
			// of its own row.
			FB.API (Util.GetPictureURL (user["id"].ToString(), 128, 128), HttpMethod.GET, delegate(FBResult pictureResult) {
				if (pictureResult.Error != null){
					Debug.Log("errore nel caricare immagine");
				} else {
					UserAvatar.sprite = Sprite.Create (pictureResult.Texture, new Rect (0, 0, 128, 128), new Vector2 (0, 0));
				}
			});
			// Reparenting keeps the world scale, so the local scale is set back to 1.
			scoreEntry.transform.localScale = new Vector3(1,1,1);
		}
	}

	public void SetScore(int score){
		Dictionary<string,string> scoreData = new Dictionary<string,string>();
		scoreData["score"] = score.ToString();

		// The score is sent as a string form field; the callback only writes a log line.
		FB.API ("/me/scores", HttpMethod.POST, delegate(FBResult result) {
			Debug.Log("Mandato punteggio");
		}, scoreData);
	}

}
