/*
 * Each frame casts a 3-unit ray from the main camera and, when E is pressed, acts on the hit
 * object by its tag. Drinks are consumed and destroyed, stealable people give up their money once,
 * and talkable objects open a barkeeper menu or a dialog. Q or a full bladder starts peeing, which
 * turns on the child particle emission. Drinking, stealing and peeing while visible each add 0.2
 * hostility.
 */
using UnityEngine;

public class PlayerInteraction : MonoBehaviour {

    public PlayerStatus playerStat;

	// Use this for initialization
	void Start () {
	}	
	// Update is called once per frame
	void Update () {
	    RaycastHit hit;
        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        if (Physics.Raycast(ray, out hit, 3))
        {
            if (hit.collider.tag == "drinkable"){
                if(Input.GetKeyDown("e")){
                 if(playerStat.visible){
                    PlayerStatus.hostility+=0.2f;
                 }
                 DrinkScript tmp = hit.collider.GetComponent<DrinkScript>();
                 playerStat.drink(tmp.alcohol,tmp.volume);
                 Destroy(tmp.gameObject);
                }
            }

            if(hit.collider.tag == "stealable")
            {
                StealScript tmp = hit.collider.GetComponent<StealScript>();
                // stolen stops the same person being robbed twice.
                if (Input.GetKeyDown("e") && tmp.stolen == false)
                {
                    if(playerStat.visible){
                        PlayerStatus.hostility+=0.2f;
                    }
                    PlayerStatus.money += tmp.stealableMoney;
                    tmp.stolen = true;
                }
            }


            if(hit.collider.tag == "talkable"){
                if (Input.GetKeyDown("e"))
                {
                    Barkeeper bar = hit.collider.GetComponent<Barkeeper>();
                    
                    // A talkable object is tried as a Barkeeper first and otherwise as a Dialog.
                    if(bar != null)
                    {
                        bar.interactBarkeeper();
                    }
                    else
                    {
                        Dialog tmp = hit.collider.GetComponent<Dialog>();
                        tmp.interact();
                    }
                }
            }

        }

        // A bladder value of 1 or more starts peeing without the key, and the check for a value
        // above 0 means an empty bladder does nothing. Hostility is added on each frame these
        // conditions hold while visible.
        if (Input.GetKeyDown("q") || PlayerStatus.blatterValue >= 1)
        {
            if(PlayerStatus.blatterValue > 0){
                if(playerStat.visible){
                    PlayerStatus.hostility+=0.2f;
                }
                playerStat.peeing = true;
                GetComponentInChildren<ParticleSystem>().enableEmission = true;
            }
        }

        // Peeing stops when Q is released, or when the bladder drops below 0.7 while Q is not
        // held. A forced pee therefore runs from 1 down to under 0.7.
        if (Input.GetKeyUp("q") || (!Input.GetKey("q") && PlayerStatus.blatterValue < 0.7))
        {
                playerStat.peeing = false;
				GetComponentInChildren<ParticleSystem>().enableEmission = false;
        }
    }
}
