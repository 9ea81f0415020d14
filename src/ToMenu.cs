/*
 * Buttons that load build index 0, or reload the current scene to start the run again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToMenu : MonoBehaviour
{

    public void Back()
    {
        SceneManager.LoadScene(0);
    }
    public void startAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
