/*
 * Menu panel toggle: shows either the main panel or the settings panel and hides the other.
 */
using UnityEngine;

public class Screen : MonoBehaviour
{
    public GameObject main;
    public GameObject settings;

    public void SettingsMenu()
    {
        Debug.Log("Settings Menu");
        main.SetActive(false);
        settings.SetActive(true);
    }

    public void MainMenu()
    {
        Debug.Log("Main Menu");
        main.SetActive(true);
        settings.SetActive(false);
        
    }
    
}
