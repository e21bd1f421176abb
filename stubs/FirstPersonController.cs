// Stand-in for the Standard Assets first-person controller (outside code, not served): only the
// member the game's scripts call. Walking and looking are the host's part; a disabled controller
// leaves the player standing.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson {
    public class FirstPersonController : MonoBehaviour {
        /// <summary>Locks and hides the cursor, or frees and shows it.</summary>
        public void changeCursorLock(bool value) {
            Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !value;
        }
    }
}
