/*
 * Pause and end-of-run controller for a level. P toggles between goPause, which freezes the player
 * and every listed monster and shows the pause panel, and backInGame, which undoes this. In the
 * tutorial scene, the object tagged Tuto is hidden while paused. Each frame, the replay screen
 * appears once PlayerState reports a fall or death. The buttons that leave the level copy progress
 * and volumes into GlobalControl's in-memory data first, and Save writes that data to disk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public PlayerState playerState;
    public List<MonsterBehavior> monsters;
    public GameObject pause;
    public GameObject settings;
    public GameObject screenReplay;
    private GameObject tuto;
    public AudioManager audioManager;
    private bool inGame = true;


    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Tutoriel")
        {
            // Looked up only in the tutorial scene, and the pause methods use it only under the
            // same scene check.
            tuto = GameObject.FindGameObjectWithTag("Tuto");
        }

    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("P pressed");
            if (inGame)
            {
                goPause();
            }
            else
            {
                backInGame();
            }
        }
        if (playerState.getIsFall())
        {
            buttonReplay();
        }

    }

    public void goPause()
    {
        playerState.setDontMove(true);
        foreach (MonsterBehavior monster in monsters)
        {
            monster.setDontMove(true);
        }
        pause.SetActive(true);
        if (SceneManager.GetActiveScene().name == "Tutoriel")
        {
            tuto.SetActive(false);
        }
        Debug.Log("Pause");
        inGame = false;
    }
    public void settingsPause()
    {
        pause.SetActive(false);
        settings.SetActive(true);

        Debug.Log("settingsPause");
    }

    public void backInGame()
    {
        
        playerState.setDontMove(false);
        foreach (MonsterBehavior monster in monsters)
        {
            monster.setDontMove(false);
        }
        pause.SetActive(false);
        if (SceneManager.GetActiveScene().name == "Tutoriel")
        {
            tuto.SetActive(true);
        }
        Debug.Log("back in Game");
        inGame = true;
    }
    public void backInPause()
    {
        settings.SetActive(false);
        pause.SetActive(true);

        Debug.Log("back in Pause");
    }

    public void buttonReplay()
    {
        screenReplay.SetActive(true);
        Debug.Log("Button StartAgain");
    }

    public void pressedStartAgain()
    {
        // Resets health, keys and coins in the shared data, so the reloaded scene's PlayerState
        // starts fresh at the same level.
        playerState.initLevel();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GoSceneDoors()
    {
        playerState.SaveLevel();
        audioManager.SaveVolume();
        SceneManager.LoadScene("Scene_doors", LoadSceneMode.Single);
        Debug.Log("Play Scene doors");
    }

    public void GoMenu()
    {
        // A dead player's run is reset; otherwise the collected coins are kept as the jackpot.
        if(playerState.getDead()) 
        {
            playerState.initLevel();
        }
        else
        {
            playerState.SaveJackpot();
        }
        audioManager.SaveVolume();
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        Debug.Log("Go to the Menu");
    }

    public void Save()
    {
        GlobalControl.Instance.SaveData();
        
        Debug.Log("Partie Sauvegardé");
    }

}
