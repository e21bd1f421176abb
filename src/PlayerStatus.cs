using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The player's night: drunk level, bladder, hostility and money are statics that the other
/// scripts read; the player sobers up slowly, and peeing empties the bladder.
/// </summary>
public class PlayerStatus : MonoBehaviour {
    public enum Drunkness { Sober, Drunk, Coma }

    public static float drunkValue;
    public static float blatterValue;
    public static float hostility;
    public static int money;
    public static Drunkness drunkStatus;

    public bool notEnoughMoney;
    public bool visible;
    public bool peeing;

    // Per second.
    public float soberingSpeed;
    public float peeingSpeed;
    public float stunTime;

	// Use this for initialization
	void Start () {
        // The statics outlive a scene, so a night started again from an end scene begins anew.
        drunkValue = 0;
        blatterValue = 0;
        hostility = 0;
        money = 0;
        drunkStatus = Drunkness.Sober;
	}

	// Update is called once per frame
	void Update () {
        drunkValue = Mathf.Max(0, drunkValue - soberingSpeed * Time.deltaTime);
        if (peeing) {
            blatterValue = Mathf.Max(0, blatterValue - peeingSpeed * Time.deltaTime);
        }

        if (drunkValue <= 0) {
            drunkStatus = Drunkness.Sober;
        } else if (drunkValue >= 1) {
            drunkStatus = Drunkness.Coma;
        } else {
            drunkStatus = Drunkness.Drunk;
        }
	}

    public void drink(float alcohol, float volume) {
        drunkValue += alcohol;
        blatterValue += volume;
    }

    /// <summary>
    /// Takes the price when the money is there; when it is short, nothing is taken and
    /// notEnoughMoney is set.
    /// </summary>
    public void LooseMoney(int price) {
        notEnoughMoney = money < price;
        if (!notEnoughMoney) {
            money -= price;
        }
    }

    /// <summary>
    /// Started by name from BarDrain: the player loses control for stunTime seconds.
    /// </summary>
    IEnumerator Stun() {
        FirstPersonController controller = GetComponent<FirstPersonController>();
        controller.enabled = false;
        yield return new WaitForSeconds(stunTime);
        controller.enabled = true;
    }
}
