using UnityEngine;

/// <summary>
/// Class <c>MovingPlatform</c> represents a moving platform.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    private Transform target;
    private int destPoint;
    private bool dontMove;
    private float initSpeed;

    /// <summary>
    /// The speed at which the character is moving.
    /// </summary>
    public float speed;

    /// <summary>
    /// The waypoints,i.e.,the direction where the character should be going.
    /// </summary>
    public Transform[] waypoints;

    // Start is called before the first frame update
    void Start()
    {
        target = waypoints[0];
        initSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (!dontMove)
        {
            speed = initSpeed;
            Vector3 dir = target.position - transform.position;
            transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

            if (Vector3.Distance(transform.position, target.position) < 0.3f)
            {
                destPoint = (destPoint + 1) % waypoints.Length;
                target = waypoints[destPoint];
            }
        }
        else
        {
            speed = 0f;
        }
    }
}
