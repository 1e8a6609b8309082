/*
 * Extension methods that overwrite one channel of a Color and keep the other three; Color is a
 * struct, so each takes it by ref and changes the caller's variable in place.
 */
using UnityEngine;

public static class ColorExtensions
{
 	public static void SetColorA(ref this Color color, float alpha)
    {
		color = new Color(color.r, color.g, color.b, alpha);
    }
    public static void SetColorB(ref this Color color, float blue)
    {
		color = new Color(color.r, color.g, blue, color.a);
    }
    public static void SetColorR(ref this Color color, float red)
    {
		color = new Color(red, color.g, color.b, color.a);
    }
    public static void SetColorG(ref this Color color, float green)
    {
		color = new Color(color.r, green, color.b, color.a);
    }
}
