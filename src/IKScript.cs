/*
 * Solves two-bone inverse kinematics for an arm. In LateUpdate, after animation, it rotates this
 * transform and the arm bone so the hand reaches toward target, and the elbow hint picks the side
 * the joint bends to. ExecuteInEditMode runs it in the editor too. The gizmos show the target, the
 * elbow hint and the solved joint position pos.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IKScript : MonoBehaviour {
    
    public Transform target;
    public Transform elbow;
    public Transform arm;
    public Transform hand;

    Vector3 pos;

    public float MaxLength
    {
        get{
            return arm.localPosition.magnitude + hand.localPosition.magnitude;
        }

    }

    void OnDrawGizmos () {
        if (target != null) {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(target.position, 0.05f);
        }

        if(elbow != null && arm != null)
    	{
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(elbow.position, 0.05f);
            Gizmos.DrawLine(elbow.position, arm.position);
    	}

        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(pos, 0.05f);
    }

    void LateUpdate () {

        if (arm == null || hand == null || target == null || elbow == null) {
            return;
        }

        Vector3 target_vector = this.target.position - this.transform.position;
        float target_magnitude = target_vector.magnitude;
        float current_extend = (arm.position - this.transform.position).sqrMagnitude;
        // Both lengths are squared: current_extend is the first bone (this to arm) and
        // bone1_length the second (arm to hand). The law of cosines then gives p, the distance
        // along the target line to the foot of the joint.
        float bone1_length = (hand.position - arm.position).sqrMagnitude;
        
        // solve the triangle
        
        float p = (target_vector.sqrMagnitude - bone1_length + current_extend) / (2 * target_magnitude);

        // position of 2nd bone
        Vector3 bone2_pos = this.transform.position + p * target_vector.normalized;

        // The two cross products give a direction perpendicular to the target line on the elbow
        // hint's side, along which the joint is raised.
        Vector3 elbow_dir = Vector3.Cross((elbow.position - bone2_pos), target_vector).normalized;
        Vector3 bone2_up = Vector3.Cross(target_vector, elbow_dir).normalized;

        // By Pythagoras the joint's height is sqrt(a² - p²). For example, with bones of 1 and a
        // target 1.6 away, p is 0.8 and the height 0.6. The 0.02 floor keeps the square root real
        // when the target is out of reach.
        float bone2_height = Mathf.Sqrt(Mathf.Max(0.02f, current_extend - p*p));

        bone2_pos +=  bone2_height * bone2_up;

        pos = bone2_pos;

        // set rotations
	
		this.transform.rotation = Quaternion.FromToRotation(arm.localPosition,bone2_pos - this.transform.position);

		// Turns the second bone's rest direction toward the target, starting from the arm's
		// current position.
		arm.rotation = Quaternion.FromToRotation(hand.localPosition, this.target.position - arm.position);
    }
}
