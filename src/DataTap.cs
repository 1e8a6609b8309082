using UnityEngine;

/// <summary>
/// How long a tap stays on screen, in seconds; its judgement windows are fractions of it.
/// </summary>
public class DataTap : MonoBehaviour
{
    public float time;
}
