/*
 * Saves the slider's value as the volume preference, then applies that stored value to the
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuVolume : MonoBehaviour
{
    public Slider menuSlider;

    public void OnValueChanged()
    {
        PlayerPrefs.SetFloat("volume", menuSlider.value);   
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1f);
    }
}
