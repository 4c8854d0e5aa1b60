using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Class <c>Panel</c> represents the information panel, i.e. the number of keys, coins, and the health points left.
/// </summary>
public class Panel : MonoBehaviour
{

    private GameObject keysAmount;
    private GameObject coinsAmount;
    private GameObject jackpot;
    private GameObject heart_1;
    private GameObject heart_2;
    private GameObject heart_3;
    private GameObject heart_4;
    private GameObject heart_5;

    /// <summary>
    /// DDOL (Don't Destroy On Load) object. Used to retrieve the information of the player state from one scene to 
    /// another.
    /// </summary>
    public PlayerState playerState;

    // Start is called before the first frame update
    void Start()
    {
        // The doors scene shows a jackpot instead of a coin count, so only one of these two labels
        // is looked up and the other stays null.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Scene_doors")) {
            jackpot = GameObject.FindGameObjectWithTag("Jackpot");
            Debug.Log("GameObject jackpot found");
        } else {
            coinsAmount = GameObject.FindGameObjectWithTag("CoinsAmount");
        }
        keysAmount = GameObject.FindGameObjectWithTag("KeysAmount");
        heart_1 = GameObject.FindGameObjectWithTag("Heart_1");
        heart_2 = GameObject.FindGameObjectWithTag("Heart_2");
        heart_3 = GameObject.FindGameObjectWithTag("Heart_3");
        heart_4 = GameObject.FindGameObjectWithTag("Heart_4");
        heart_5 = GameObject.FindGameObjectWithTag("Heart_5");

        // This shows the health carried over in playerState from the first frame of the scene.
        display(playerState.getHealthPoint());
    }

    /// <summary>
    /// This method is called once per frame when running the game.
    /// </summary>
    void Update()
    {
        // This must branch the same way as Start, since only the label found there is set.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Scene_doors")) {
            jackpot.GetComponent<Text>().text = playerState.getJackpot().ToString();
        } else {
            coinsAmount.GetComponent<Text>().text = playerState.getCoinsAmount().ToString();
        }
        // The text is rewritten from playerState every frame, so the label always shows the stored
        // key count.
        keysAmount.GetComponent<Text>().text = playerState.getKeysAmount().ToString();
    }

    /// <summary>
    /// This method is used in order to display or not the hearts when the character gets more or less health points.
    /// </summary>
    /// <param name=healthPoint>The health points left of the character.</param>
    public void display(int healthPoint)
    {
        // Hearts are hidden in the order 5, 4, 1, 2, 3, so heart_3 is the last one shown. For
        // example, 2 health points show only heart_2 and heart_3. Values outside 0 to 5 match no
        // case and leave the hearts unchanged.
        switch (healthPoint)
        {
            case 5:
                heart_5.GetComponent<Image>().enabled = true;
                heart_4.GetComponent<Image>().enabled = true;
                heart_1.GetComponent<Image>().enabled = true;
                heart_2.GetComponent<Image>().enabled = true;
                heart_3.GetComponent<Image>().enabled = true;
                break;

            case 4:
                heart_5.GetComponent<Image>().enabled = false;
                heart_4.GetComponent<Image>().enabled = true;
                heart_1.GetComponent<Image>().enabled = true;
                heart_2.GetComponent<Image>().enabled = true;
                heart_3.GetComponent<Image>().enabled = true;
                break;

            case 3:
                heart_5.GetComponent<Image>().enabled = false;
                heart_4.GetComponent<Image>().enabled = false;
                heart_1.GetComponent<Image>().enabled = true;
                heart_2.GetComponent<Image>().enabled = true;
                heart_3.GetComponent<Image>().enabled = true;
                break;

            case 2:
                heart_5.GetComponent<Image>().enabled = false;
                heart_4.GetComponent<Image>().enabled = false;
                heart_1.GetComponent<Image>().enabled = false;
                heart_2.GetComponent<Image>().enabled = true;
                heart_3.GetComponent<Image>().enabled = true;
                break;

            case 1:
                heart_5.GetComponent<Image>().enabled = false;
                heart_4.GetComponent<Image>().enabled = false;
                heart_1.GetComponent<Image>().enabled = false;
                heart_2.GetComponent<Image>().enabled = false;
                heart_3.GetComponent<Image>().enabled = true;
                break;

            case 0:
                heart_5.GetComponent<Image>().enabled = false;
                heart_4.GetComponent<Image>().enabled = false;
                heart_1.GetComponent<Image>().enabled = false;
                heart_2.GetComponent<Image>().enabled = false;
                heart_3.GetComponent<Image>().enabled = false;
                break;
        }
    }
}
