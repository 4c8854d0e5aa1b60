/*
 * Health pickup: on player contact it adds one health point and destroys itself, but only while
 * health is below 5, so pickups never raise health past 5.
 */
using UnityEngine;

public class Hearts : MonoBehaviour
{
    public PlayerState playerState;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        Debug.Log("collision Heart");
        if (collider.gameObject.CompareTag("Player" ) && playerState.getHealthPoint() < 5)
        {
            playerState.setHealthPoint(playerState.getHealthPoint() + 1);
            FindObjectOfType<AudioManager>().Play("Heart");
            Destroy(gameObject);
        }
    }

}
