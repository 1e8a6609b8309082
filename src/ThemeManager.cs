/*
 * Retints every SpriteRenderer in spriteChangeColor with one colour and swaps the sprite of the bg
 * Image; an empty array changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeManager : MonoBehaviour
{

    public SpriteRenderer[] spriteChangeColor;

    public Image bg;

    public void ChangeColor(Color color)
    {
        for (int i = 0; i < spriteChangeColor.Length; i++)
        {
            spriteChangeColor[i].color = color;
        }
    }

    public void ChangeBG(Sprite sprite)
    {
        bg.sprite = sprite;
    }
}
