using UnityEngine;

/// <summary>
/// Izzy's animations: she talks while the player's dialog with her is open, and beats the player
/// after the last answer.
/// </summary>
public class GirlBehaviour : MonoBehaviour {

    public void talkToIzzy(bool talking) {
        GetComponent<Animator>().SetBool("talking", talking);
    }

    public void playBeat() {
        GetComponent<Animator>().SetTrigger("beat");
    }
}
