/*
 * End screen: starts the EndMusic sound, swaps between the main and settings panels, and on Menu
 * stores the current volumes in GlobalControl before loading the main menu. Quit exits without
 * saving to disk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OutroScreen : MonoBehaviour
{
    public AudioManager audioManager;
    public GameObject main;
    public GameObject settings;

    void Start()
    {
        FindObjectOfType<AudioManager>().Play("EndMusic");
    }
    public void settingsOutro()
    {
        main.SetActive(false);
        settings.SetActive(true);

        Debug.Log("settingsOutro");
    }

    public void backInOutro()
    {
        settings.SetActive(false);
        main.SetActive(true);

        Debug.Log("back in Pause");
    }

    public void Menu()
    {
        Debug.Log("Menu");
        audioManager.SaveVolume();
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        Debug.Log("Go to the Menu");
    }

    public void Quit()
    {
        Debug.Log("Quit !");
        Application.Quit();
    }
}
