using UnityEngine;

/// <summary>
/// A person in the audience turns to face the target (the player, handed over by
/// AddPlayerToAudience), staying upright.
/// </summary>
public class PeopleScript : MonoBehaviour {
    public GameObject target;

	// Update is called once per frame
	void Update () {
        if (target != null) {
            Vector3 targetPosition = target.transform.position;
            transform.LookAt(new Vector3(targetPosition.x, transform.position.y, targetPosition.z));
        }
	}
}
