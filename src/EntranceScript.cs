/*
 * Sets started once a collider tagged "Player" enters this trigger; nothing here clears it again
 * after Start.
 */
using UnityEngine;

public class EntranceScript : MonoBehaviour {
    public bool started;
	// Use this for initialization
	void Start () {
        started = false;
	}
	
    void OnTriggerEnter (Collider col) {
        if(col.tag == "Player"){
            started = true;
        }
    }
}
