/*
 * Unlocks fish choices from the saved best score and stores the chosen colour as red, green and
 * blue values, which GameControl reads when a run starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectFish : MonoBehaviour
{
    public GameObject redf;
    public GameObject yellowf;
    public GameObject greenf;
    public GameObject eka;
    public GameObject toka;
    public GameObject kolmas;

    private void Update()
    {
        // Checked every frame, so each unlock appears once the stored best reaches 50, 100 or 500,
        // hiding its placeholder object and showing that fish.
        if (PlayerPrefs.GetInt("HighScore") >= 50)
        {
            eka.SetActive(false);
            greenf.SetActive(true);
        }

        if (PlayerPrefs.GetInt("HighScore") >= 100)
        {
            toka.SetActive(false);
            redf.SetActive(true);
        }

        if (PlayerPrefs.GetInt("HighScore") >= 500)
        {
            kolmas.SetActive(false);
            yellowf.SetActive(true);
        }
    }

    public void RFish()
    {

        PlayerPrefs.SetInt("red", 255);
        PlayerPrefs.SetInt("green", 0);
        PlayerPrefs.SetInt("blue", 0);
    }

    public void BFish()
    {

        // All three channels are 255, the same values GameControl uses when no choice is stored.
        PlayerPrefs.SetInt("red", 255);
        PlayerPrefs.SetInt("green", 255);
        PlayerPrefs.SetInt("blue", 255);
    }
    public void YFish()
    {

        PlayerPrefs.SetInt("red", 255);
        PlayerPrefs.SetInt("green", 255);
        PlayerPrefs.SetInt("blue", 0);
    }

    public void GFish()
    {

        PlayerPrefs.SetInt("red", 0);
        PlayerPrefs.SetInt("green", 255);
        PlayerPrefs.SetInt("blue", 0);
    }
}
