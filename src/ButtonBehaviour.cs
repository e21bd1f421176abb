using UnityEngine;

public class ButtonBehaviour : MonoBehaviour {
    public SceneChanger changer;

	// Update is called once per frame
	void Update () {
        // Any key starts the main scene.
        if (Input.anyKeyDown)
        {
            changer.openMainScene();
        }
	}
}
