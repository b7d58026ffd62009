using UnityEngine;

namespace Soomla.Store.Example{
	/// <summary>
	/// Opens the Soomla example store window when this object starts.
	/// </summary>
	public class Example : MonoBehaviour 
	
	{ 
		// Use this for initialization
		void Start () {
			ExampleWindow.OpenWindow();
		}
		
		
	}
}
