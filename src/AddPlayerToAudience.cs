/*
 * Gives every PeopleScript in the scene the assigned player object as its target at Start.
 */
using UnityEngine;

public class AddPlayerToAudience : MonoBehaviour {
    public GameObject playerTranform;

	// Use this for initialization
	void Start () {
	    foreach(PeopleScript a in FindObjectsOfType<PeopleScript>()) {
            a.target = playerTranform;
        }
    }
	
}
