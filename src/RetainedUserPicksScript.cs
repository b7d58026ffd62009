/*
 * Lazily created singleton that holds the player's car, difficulty and multiplayer choices in
 * memory, so they outlive scene loads without PlayerPrefs.
 */
using UnityEngine;

public class RetainedUserPicksScript
{
    public int carSelected = 0;
    public int diffSelected = 0;
    public bool multiplayerGame = false;

    private RetainedUserPicksScript()
    {
    }

    private static RetainedUserPicksScript _instance = null;
    public static RetainedUserPicksScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RetainedUserPicksScript();
            }
            return _instance;
        }
    }
}
