using UnityEngine;

/// <summary>
/// Marks a crowd member; AddStealingToAudience makes each one stealable.
/// </summary>
public class crowdBehaviour : MonoBehaviour {
}
