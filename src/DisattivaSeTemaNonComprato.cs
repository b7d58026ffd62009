using UnityEngine;

/// <summary>
/// Hidden when the PlayerPrefs key named after the parent object is 0 or missing, i.e. that theme
/// is not bought.
/// </summary>
public class DisattivaSeTemaNonComprato : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt(transform.parent.name)==0){
			gameObject.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
