/*
 * Static timing values shared across the game and assignable at run time.
 */
using UnityEngine;

public class Setting{
	public static float readyHoldTime = 3f;
    public static float holdTime = 3;
    public static float touchTime = 2;

    public static float greatTime = 0.85f;
    public static float niceTime = 0.4f;
}
