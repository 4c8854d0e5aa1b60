/*
 * Key pickup: on player contact it raises the KeysAmount label and PlayerState's key count, plays
 * a sound, then refreshes the linked door's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Keys : MonoBehaviour
{
    private GameObject UI;
    public PlayerState playerState;
    private int value = 1;
    public Doors door;

    void Start()
    {
        UI = GameObject.FindGameObjectWithTag("KeysAmount");
    }

    // Update is called once per frame
    void Update(){

    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            int n = int.Parse(UI.GetComponent<Text>().text) + value;
            UI.GetComponent<Text>().text = "" + n;
            playerState.setKeysAmount(playerState.getKeysAmount() +1 );
            FindObjectOfType<AudioManager>().Play("Key");
            // Must come after the count update so that the door reads the new total.
            door.unlock();
            Destroy(gameObject);
        }
    }
}
