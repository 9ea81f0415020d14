/*
 * Options screen that clears the saved high-score table and sets listener volume straight from its
 * slider without saving it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


   public class OptionsMenu : MonoBehaviour {

	public Text score1;
	public Text score2;
	public Text score3;
	
	
	public Slider slider;
	public AudioListener listener;


    // Use this for initialization
    private void Start ()
    {

	}
    
	public void ResetScores()
    {

		PlayerPrefs.DeleteKey("HighScore");
		PlayerPrefs.DeleteKey("HighScore2");
		PlayerPrefs.DeleteKey("HighScore3");
		
		// The keys were just deleted, so each label now shows 0.
		score1.text = "1. " + PlayerPrefs.GetInt("HighScore").ToString();        
		score2.text = "2. " + PlayerPrefs.GetInt("HighScore2").ToString();        
		score3.text = "3. " + PlayerPrefs.GetInt("HighScore3").ToString();
	}
	public void OnValueChanged()
    {
        AudioListener.volume = slider.value;
    }
}
