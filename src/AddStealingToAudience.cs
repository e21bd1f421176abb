/*
 * At Start, tags each crowdBehaviour object "stealable" and attaches a StealScript for
 * PlayerInteraction to rob.
 */
using UnityEngine;

public class AddStealingToAudience : MonoBehaviour {
    public AnimationCurve moneyDistribution;
	// Use this for initialization
	void Start () {
        foreach (crowdBehaviour b in FindObjectsOfType<crowdBehaviour>())  {
            b.gameObject.tag = "stealable";
            StealScript a = b.gameObject.AddComponent<StealScript>();
            // Random.value lies between 0 and 1, so the curve over that range, truncated to int,
            // sets the money.
            a.stealableMoney = (int)moneyDistribution.Evaluate(Random.value); 
        }
    }

}
