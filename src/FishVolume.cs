/*
 * Applies the stored volume preference to the global listener volume, using 1 when none is saved.
 */
using UnityEngine;

public class FishVolume : MonoBehaviour
{
    public void OnValueChanged()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1f);
    }

}
