using UnityEngine;

/// <summary>
/// Class <c>MonsterBehavior</c> represents a monster or some waypoints.
/// </summary>
public class MonsterBehavior : MonoBehaviour
{

    /// <summary>
    /// The speed at which the character is moving.
    /// </summary>
    public float speed;

    /// <summary>
    /// The waypoints,i.e.,the direction where the character should be going.
    /// </summary>
    public Transform[] waypoints;

    /// <summary>
    /// The animator, to control the animation.
    /// </summary>
    public Animator animator;

    private Transform target;
    private int destPoint;
    private bool dontMove;
    private float speedMonster;

    // Start is called before the first frame update
    void Start()
    {
        target = waypoints[0];
        speedMonster = speed;
    }

    // Update is called once per frame
    void Update()
    {

        if (!dontMove)
        {
            speedMonster = speed;
            Vector3 dir = target.position - transform.position;
            transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

            if (Vector3.Distance(transform.position, target.position) < 0.3f)
            {
                destPoint = (destPoint + 1) % waypoints.Length;
                target = waypoints[destPoint];

                Flip();
            }
            animator.enabled = true;
        }
        else
        {
            speedMonster = 0f;
            animator.enabled = false;
        }
    }

    /// <summary>
    /// This method changes the direction of a monster.
    /// </summary>
    public void Flip()
    {
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    /// <summary>
    /// This method changes the state of <c>dontMove</c> boolean variable, i.e., put it to true or false.
    /// Thus, the method <c>Update</c> will not move the monster, either it will.
    /// </summary>
    /// <param name="m">True or False.</param>
    public void setDontMove(bool m)
    {
        dontMove = m;
    }

    /// <summary>
    /// This method plays the crush audio file.
    /// </summary>
    public void CrushAudioPlay()
    {
        FindObjectOfType<AudioManager>().Play("CrushSpider");
    }
}
