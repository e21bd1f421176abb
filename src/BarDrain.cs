/*
 * Drains a bar by shrinking its x scale from 1 at 0.4 per second and refills it whenever it is
 * enabled. At 0.02 or less, about 2.45 seconds in, it starts Stun on the PlayerStatus three
 * parents up and hides the grandparent.
 */
using UnityEngine;

public class BarDrain : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(1, 1, 1);
    }

    void OnEnable(){
        transform.localScale = new Vector3(1, 1, 1);
    }
	// Update is called once per frame
	void Update () {
	    if(transform.localScale.x > 0)
        transform.localScale -= new Vector3(0.4f,0,0)*Time.deltaTime;

        if (Input.GetKeyDown("u")){
            transform.parent.transform.parent.gameObject.SetActive(false);
        }

        if(transform.localScale.x <= 0.02){
            transform.parent.transform.parent.transform.parent.GetComponent<PlayerStatus>().StartCoroutine("Stun");
            transform.parent.transform.parent.gameObject.SetActive(false);
        }
	}
}
