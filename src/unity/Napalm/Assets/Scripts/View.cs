using UnityEngine;

/// <summary>
/// Class <c>View</c> represents the whole screen of the game.
/// </summary>
public class View : MonoBehaviour
{
    private Transform target;

    /// <summary>
    /// The minimum x axis value.
    /// </summary>
    public float xMin;

    /// <summary>
    /// The maximum x axis value.
    /// </summary>
    public float xMax;

    /// <summary>
    /// The minimum y axis value.
    /// </summary>
    public float yMin;

    /// <summary>
    /// The maximum y axis value.
    /// </summary>
    public float yMax;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player").transform;
    }

    /// <summary>
    /// This method is called once per frame when running the game.
    /// </summary>
    void LateUpdate()
    {
        transform.position = new Vector3(Mathf.Clamp(target.position.x, xMin, xMax), Mathf.Clamp(target.position.y, yMin, yMax), transform.position.z);
    }

    /// <summary>
    /// This method returns the minimum y axis value.
    /// </summary>
    /// <returns>The minimum y axis value.</returns>
    public float getyMin()
    {
        return yMin;
    }
}
