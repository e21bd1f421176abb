using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the night ("Main") and its end scenes by name; the start screen is "Menu".
/// </summary>
public class SceneChanger : MonoBehaviour {

    public void openMainScene() {
        SceneManager.LoadScene("Main");
    }

    public void openWinScene() {
        SceneManager.LoadScene("Win");
    }

    public void openComaScene() {
        SceneManager.LoadScene("Coma");
    }

    public void openSoberScene() {
        SceneManager.LoadScene("Sober");
    }

    public void openThrownOutScene() {
        SceneManager.LoadScene("ThrownOut");
    }

    public void openIzzyWinScene() {
        SceneManager.LoadScene("IzzyWin");
    }

    public void openIzzyLoseScene() {
        SceneManager.LoadScene("IzzyLose");
    }
}
