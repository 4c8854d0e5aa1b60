/*
 * Level door: if the player holds at least one key, touching the door spends a key and freezes the
 * player. It then stores progress, the target level and the volumes in GlobalControl's in-memory
 * data, and asks Levels to load goLevel after its delay.
 */
using UnityEngine;

public class Doors : MonoBehaviour
{
    public PlayerState playerState;
    public Levels levels;
    public Animator animator;
    public int goLevel;
    public AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {
        animator.SetInteger("KeysAmount", playerState.getKeysAmount());
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player") && playerState.getKeysAmount() >= 1)
        {
            playerState.setKeysAmount(playerState.getKeysAmount() - 1);
            playerState.setDontMove(true);
            FindObjectOfType<AudioManager>().Play("Door");
            playerState.setLevel(goLevel);
            animator.SetBool("open", true);
            playerState.SavePlayer();
            playerState.SaveJackpot();
            audioManager.SaveVolume();
            levels.LoadLevel(goLevel);
            // Going to the doors hub (level 0) marks the tutorial as passed.
            if(goLevel ==0)
            {
                playerState.SaveTuto(true);
            }
        }
    }

    public void unlock()
    {
        animator.SetInteger("KeysAmount", playerState.getKeysAmount());
        Debug.Log("unlock");
    }
}
