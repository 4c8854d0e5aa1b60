using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class <c>Tutoriel</c> displayed messages to help driving the player in the game.
/// </summary>
public class Tutoriel : MonoBehaviour
{

    bool part_1 = true,
        part_2 = true,
        part_3 = true,
        part_4 = true,
        part_5 = true;

    List<GameObject> tuto;

    GameObject tuto_0,
        tuto_1,
        tuto_2,
        tuto_3,
        tuto_4,
        tuto_5;

    /// <summary>
    /// DDOL (Don't Destroy On Load) object. Used to retrieve the information of the player state from one scene to 
    /// another.
    /// </summary>
    public CharacterBehavior characterBehavior;

    // Start is called before the first frame update
    void Start()
    {
        tuto_0 = GameObject.FindGameObjectWithTag("Tuto_0");
        tuto_1 = GameObject.FindGameObjectWithTag("Tuto_1");
        tuto_2 = GameObject.FindGameObjectWithTag("Tuto_2");
        tuto_3 = GameObject.FindGameObjectWithTag("Tuto_3");
        tuto_4 = GameObject.FindGameObjectWithTag("Tuto_4");
        tuto_5 = GameObject.FindGameObjectWithTag("Tuto_5");

        tuto_0.SetActive(false);
        tuto_1.SetActive(false);
        tuto_2.SetActive(false);
        tuto_3.SetActive(false);
        tuto_4.SetActive(false);
        tuto_5.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (part_1)
        {
            tuto_0.SetActive(true);
            tuto_1.SetActive(true);
        }

        if (part_2 && characterBehavior.getPositionX() > -70f)
        {
            tuto_0.SetActive(false);
            tuto_1.SetActive(false);
            tuto_2.SetActive(true);
            part_1 = false;
            part_2 = false;
        }

        if (part_3 && characterBehavior.getPositionY() > 5f && characterBehavior.getPositionX() > 10f)
        {
            tuto_2.SetActive(false);
            tuto_3.SetActive(true);
            part_1 = false;
            part_2 = false;
            part_3 = false;
            Debug.Log("part 3");
        }

        if (part_4 && characterBehavior.getPositionX() > 75f)
        {
            tuto_3.SetActive(false);
            tuto_4.SetActive(true);
            part_1 = false;
            part_2 = false;
            part_3 = false;
            part_4 = false;
            Debug.Log("part 4");
        }

        if (part_5 && characterBehavior.getPositionX() > 120f)
        {
            tuto_4.SetActive(false);
            tuto_5.SetActive(true);
            Debug.Log("Final");
        }
    }
}
