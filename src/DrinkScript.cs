using UnityEngine;

/// <summary>
/// Data holder for a drinkable pickup, read by PlayerInteraction.
/// </summary>
public class DrinkScript : MonoBehaviour {
    public float alcohol;
    public float volume;
    // Use this for initialization
    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
