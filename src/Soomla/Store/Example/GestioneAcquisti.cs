/*
 * Sells credit packs through the Soomla store and adds them to the Crediti PlayerPrefs value.
 * Start subscribes onItemPurchased to the purchase event and then initializes the store with the
 * MuffinRushAssets catalog. The handler adds the configured amount for each known item id and
 * reports the sale to Unity Analytics. Update starts a purchase when the player clicks an object
 * named after a pack.
 */
using UnityEngine;
using Soomla.Store;
using System;
using UnityEngine.Cloud.Analytics;

namespace Soomla.Store.Example {
	public class GestioneAcquisti : MonoBehaviour {
		/// <summary>
		/// Credits granted per pack, set in the Inspector; the digits in each name match those in
		/// the item ids.
		/// </summary>
		public int aggiuntaDa089;
		public int aggiuntaDa149;
		public int aggiuntaDa389;
		public int aggiuntaDa589;

		void Start () {
			// Subscribing first puts the handler in place before the store starts.
			StoreEvents.OnItemPurchased += onItemPurchased;
			SoomlaStore.Initialize (new Soomla.Store.Example.MuffinRushAssets());
		}

		// The event outlives the store's scene, so the handler leaves with it.
		void OnDestroy () {
			StoreEvents.OnItemPurchased -= onItemPurchased;
		}

		public void onItemPurchased(PurchasableVirtualItem pvi, string payload){
			// Item ids not listed here are ignored; each sale is reported with its price in euros.
			if (pvi.ItemId == "crediti089") {
				PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa089);
				UnityAnalytics.Transaction ("Crediti da 0,89",new decimal(0.89F),"EUR");
			}
			if (pvi.ItemId == "crediti149") {
				PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa149);
				UnityAnalytics.Transaction ("Crediti da 1,49",new decimal(1.49F),"EUR");
			}
			if (pvi.ItemId == "crediti389") {
				PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa389);
				UnityAnalytics.Transaction ("Crediti da 3,89",new decimal(3.89F),"EUR");
			}
			if (pvi.ItemId == "crediti589") {
				PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa589);
				UnityAnalytics.Transaction ("Crediti da 5,89",new decimal(5.89F),"EUR");
			}
		}

		// Update is called once per frame
		void Update () {
			if (Input.GetMouseButtonDown (0)) {
				Ray raggio = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (raggio, out hit)) {
					if (hit.collider.gameObject.name == "Acquista089" ) {
						// BuyItem failures are logged and swallowed, so Update carries on.
						try {
							StoreInventory.BuyItem("crediti089");
						} catch (System.Exception e){
							UnityEngine.Debug.Log ("SOOMLA/UNITY " + e.Message);
						}
					}
					if (hit.collider.gameObject.name == "Acquista149" ) {
						// The muffin balance is read before and after BuyItem; credits are added
						// here only when the balance rose across the call.
						int prima = StoreInventory.GetItemBalance("currency_muffin");
						try {
							StoreInventory.BuyItem("crediti149");
						} catch (System.Exception e){
							UnityEngine.Debug.Log ("SOOMLA/UNITY " + e.Message);
						}
						if (StoreInventory.GetItemBalance("currency_muffin")>prima){
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa149);
						}
					}
					if (hit.collider.gameObject.name == "Acquista389" ) {
						int prima = StoreInventory.GetItemBalance("currency_muffin");
						try {
							StoreInventory.BuyItem("crediti389");
						} catch (System.Exception e){
							UnityEngine.Debug.Log ("SOOMLA/UNITY " + e.Message);
						}
						if (StoreInventory.GetItemBalance("currency_muffin")>prima) {
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa389);
						}
					}
					if (hit.collider.gameObject.name == "Acquista589" ) {
						int prima = StoreInventory.GetItemBalance("currency_muffin");
						try {
							StoreInventory.BuyItem("crediti589");
						} catch (System.Exception e) {
							UnityEngine.Debug.Log ("SOOMLA/UNITY " + e.Message);
						}
						if (StoreInventory.GetItemBalance("currency_muffin")>prima){
							PlayerPrefs.SetInt("Crediti",PlayerPrefs.GetInt("Crediti")+aggiuntaDa589);
						}
					}
				}
			}
		}
	}
}
