/*
 * Shows one Unity ad on the first mouse press after the scene loads, reached through a static
 * Instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance { get; private set; }

    public bool showAd = true;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowUnityAd(string placementId, bool enableCallback)
    {
        Advertisement.Show(placementId);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && showAd == true)
        {
            Instance.ShowUnityAd("video", false);
            // Clearing the flag keeps every later press from showing another ad.
            showAd = false;
        }
    }
}
