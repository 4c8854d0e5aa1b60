/*
 * Coin pickup: when the player enters its trigger, it adds one to the on-screen counter tagged
 * CoinsAmount and to PlayerState's coin count, plays the Coin sound and destroys itself. The
 * counter text must parse as an integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    private GameObject UI;
    public PlayerState playerState;
    private int value = 1;

    void Start()
    {
        UI = GameObject.FindGameObjectWithTag("CoinsAmount");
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
            playerState.setCoinsAmount(playerState.getCoinsAmount() + 1);
            FindObjectOfType<AudioManager>().Play("Coin");
            Destroy(gameObject);
        }
    }
}
