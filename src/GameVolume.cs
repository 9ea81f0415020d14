/*
 * Sets the global listener volume from the saved volume preference, defaulting to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVolume : MonoBehaviour
{
    public Slider menuSlider;

    public void OnValueChanged()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1f);
    }

}
