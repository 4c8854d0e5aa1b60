/*
 * Main menu buttons. Play picks the tutorial or the doors hub from the tutoPass flag. Load first
 * reads the save file into GlobalControl and then plays. Quit writes the data to disk before
 * exiting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScreen : MonoBehaviour
{
    public AudioManager audioManager;
    private bool tutoPass;

    void Start()
    {
        tutoPass = GlobalControl.Instance.LocalCopyOfData.tutoPass;
    }


    public void Play()
    {
        if(!tutoPass)
        {
            SceneManager.LoadScene("Tutoriel", LoadSceneMode.Single);
            Debug.Log("Play tutoriel");
        }
        else 
        {
            SceneManager.LoadScene("Scene_doors", LoadSceneMode.Single);
            Debug.Log("Play map doors");                   
        }
    }

    public void Quit()
    {
        Debug.Log("Quit !");
        GlobalControl.Instance.SaveData();

        Application.Quit();
    }

    public void Introduction()
    {
        Debug.Log("Introduction");
    }

    public void Load()
    {
     
        GlobalControl.Instance.LoadData();
        // Read again because Start cached the flag from the data as it was before loading.
        tutoPass = GlobalControl.Instance.LocalCopyOfData.tutoPass; 
        Play();
        
        Debug.Log("Load Game");
    }

}
