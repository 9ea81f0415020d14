/*
 * Menu buttons load the next scene in build order or quit, and on start three labels show the
 * saved top three scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public Text score1;
	public Text score2;
	public Text score3;
	
    public void PlayGame()
    {
        // reference to current scene and load next one 
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
	
	private void Start()
    {
        // Keys that were never saved read as 0.
        score1.text = "1. " + PlayerPrefs.GetInt("HighScore").ToString();        
		score2.text = "2. " + PlayerPrefs.GetInt("HighScore2").ToString();        
		score3.text = "3. " + PlayerPrefs.GetInt("HighScore3").ToString();        
    }
}
