/*
 * Shows a Unity ad through the scene's AdsController each time this component is enabled.
 */
using UnityEngine;

public class UnityAdShow : MonoBehaviour
{
    private void OnEnable()
    {
        // Needs an active AdsController in the scene, since FindObjectOfType returns null
        // otherwise.
        FindObjectOfType<AdsController>().ShowUnityAd();
    }

    private void Update()
    {
        
    }
}
