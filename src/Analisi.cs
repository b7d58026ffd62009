/*
 * Sends the custom analytics event Toccato Cash with one fixed entry on each left-click press,
 * except a press whose raycast hits an object named Indietro.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class Analisi : MonoBehaviour {

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	

		if (Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {

				if(hit.collider.gameObject.name == "Indietro"){

				} else {

				UnityAnalytics.CustomEvent ("Toccato Cash", new Dictionary<string, object>{
							{ "Boh", "+1" }
					});

				}
			
			} else {

						// A press that hits no collider is counted too, with the same event and
						// entry.
						UnityAnalytics.CustomEvent ("Toccato Cash", new Dictionary<string, object>{
								{ "Boh", "+1" }
						});

				}
		}

		
	}
}
