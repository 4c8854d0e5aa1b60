/*
 * Maps a level number to a scene name and switches to that scene after a 2-second wait, run as a
 * coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{

    public void LoadLevel(int goLevel)
    {
        // -1 is the tutorial, 0 the doors hub, 1 to 5 the levels and 6 the outro; any other number
        // loads nothing.
        switch (goLevel)
        {
            case -1:
                ChangeToScene("Tutoriel");
                Debug.Log("Go to tutoriel");
                break;
            case 0:
                ChangeToScene("Scene_doors");
                Debug.Log("Go to map doors");
                break;
            case 1:
                ChangeToScene("Level_1");
                Debug.Log("Go Level 1");
                break;
            case 2:
                ChangeToScene("Level_2");
                Debug.Log("Go Level 2");
                break;
            case 3:
                ChangeToScene("Level_3");
                Debug.Log("Go Level 3");
                break;
            case 4:
                ChangeToScene("Level_4");
                Debug.Log("Go Level 4");
                break;
            case 5:
                ChangeToScene("Level_5");
                Debug.Log("Go Level 5");
                break;
            case 6:
                ChangeToScene("Outro");
                Debug.Log("Outro");
                break;
        }
    }

    public void ChangeToScene(string sceneToChangeTo)
    {
		StartCoroutine(DoChangeScene(sceneToChangeTo, 2f));
    }
	
	/// <summary>
	/// The wait and the load only complete while this object stays active, because Unity stops a
	/// component's coroutines when its GameObject is deactivated or destroyed.
	/// </summary>
	IEnumerator DoChangeScene(string sceneToChangeTo, float delay)
	{
		yield return new WaitForSeconds(delay);
		SceneManager.LoadScene(sceneToChangeTo);
	}
}
