using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class <c>MagicKey</c> represents a magic key which disappears when collected.
/// </summary>
public class MagicKey : MonoBehaviour
{

    private int value = 1;
    private GameObject UI;

    /// <summary>
    /// Used only for doors' scene, this refers to the player state.
    /// </summary>
    public PlayerState playerState;

    /// <summary>
    /// Used only for doors' scene, this refers to the list of doors linked to this magic key.
    /// </summary>
    public List<Doors> doors;

    // Start is called before the first frame update
    void Start()
    {
        UI = GameObject.FindGameObjectWithTag("KeysAmount");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This method triggers events if 2D collider of another object enters the 2D collider of this 
    /// <see cref="MagicKey"/>'s one.
    /// </summary>
    /// <param name="collider">The 2D collider of the other object.</param>
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Only a collider tagged "Player" collects the key; any other object passes through and
        // leaves it in place.
        if (collider.gameObject.CompareTag("Player"))
        {
            // The label text must hold an integer, or int.Parse throws and the key stays
            // uncollected.
            int number = int.Parse(UI.GetComponent<Text>().text) + value;
            UI.GetComponent<Text>().text = number.ToString();
            playerState.setKeysAmount(playerState.getKeysAmount() + 1);

            FindObjectOfType<AudioManager>().Play("Key");

            // One key unlocks every linked door; an empty list unlocks none.
            foreach (Doors door in doors)
            {
                door.unlock();
            }

            Destroy(gameObject);
        }
    }
}
