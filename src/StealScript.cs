using UnityEngine;

/// <summary>
/// Data holder for a stealable crowd member, added by AddStealingToAudience and read by
/// PlayerInteraction.
/// </summary>
public class StealScript : MonoBehaviour {
    public int stealableMoney;
    public bool stolen;
}
