using UnityEngine;

/// <summary>
/// Logs pointer hover over this object's collider.
/// </summary>
public class SwipeSystem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseOver()
    {
        Debug.Log("mouse over");
    }
}
