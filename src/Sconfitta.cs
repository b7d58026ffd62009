using UnityEngine;

/// <summary>
/// On the board: parti is set when a cell is lost. The defeat itself is not in these scripts.
/// </summary>
public class Sconfitta : MonoBehaviour {

	public bool parti;
}
