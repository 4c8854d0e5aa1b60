/*
 * Hides every object tagged "Ladder" when the scene starts and keeps them in a name-ordered list.
 * Once the player holds at least one key, it re-enables a number of them chosen by the player's
 * level. Start fills the list and reads the level that Update later relies on.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaddersLevel : MonoBehaviour
{
    public PlayerState playerState;
    private List<GameObject> ladders;
    private int nbLadders;

    void Start()
    {
        // The level is read only once here, so a level change later in the scene doesn't alter
        // which ladders open.
        nbLadders = playerState.getLevel();
        Debug.Log("NbLadders : " + nbLadders);
        ladders = new List<GameObject>();
        Debug.Log("Script start ladders");
        Debug.Log(GameObject.FindGameObjectsWithTag("Ladder"));
        foreach (GameObject ladder in GameObject.FindGameObjectsWithTag("Ladder"))
        {      
            ladder.SetActive(false);
            ladders.Add(ladder);
            Debug.Log(ladders);
        }
        // Ordinal comparison fixes which ladder gets index 0, 1 and so on; for example "Ladder10"
        // sorts before "Ladder2".
        ladders.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        
    }
     void Update()
    {
        // Runs every frame, so the chosen ladders are re-enabled each frame while a key is held.
        if (playerState.getKeysAmount() >= 1)
        {
            LadderAvailable();
        }
    }
    public void LadderAvailable()
    {

        // Levels 0 and 1 both open only the first ladder, level 3 opens the first three, and level
        // 5 opens all of them. Any other level opens none, and fewer tagged ladders than an index
        // used here throws ArgumentOutOfRangeException.
        switch (nbLadders)
        {
            case 0:
                ladders[0].SetActive(true);
                Debug.Log("Tutoriel available");
                break;
            case 1:
                ladders[0].SetActive(true);
                Debug.Log("First ladder available");
                break;
            case 2:
                ladders[0].SetActive(true);
                ladders[1].SetActive(true);
                break;
            case 3:
                ladders[0].SetActive(true);
                ladders[1].SetActive(true);
                ladders[2].SetActive(true);
                break;
            case 4:
                ladders[0].SetActive(true);
                ladders[1].SetActive(true);
                ladders[2].SetActive(true);
                ladders[3].SetActive(true);
                break;
            case 5:
                foreach (GameObject ladder in ladders)
                {
                    ladder.SetActive(true);
                }
                Debug.Log("All ladders available");
                break;
        }
    }
}
