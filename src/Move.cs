using UnityEngine;

/// <summary>
/// Moves the object along world X by speed units per second, independent of frame rate.
/// </summary>
public class Move : MonoBehaviour
{
    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
    }
}
