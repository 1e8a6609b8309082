/*
 * Marks the first index level images as on and the rest as off, either by swapping sprites or by
 * setting the alpha of a white color.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
    public Image[] levelElement;
    /// <summary>
    /// For example, index 3 over five images turns elements 0 to 2 on and 3 to 4 off, while index 0
    /// turns them all off.
    /// </summary>
    public void Setlevel(int index,Sprite sprOn,Sprite sprOff){
        for(int i =0;i < levelElement.Length;i++){
            if(i < index){
                levelElement[i].sprite=sprOn;
            }else{
                levelElement[i].sprite=sprOff;
            }
        }
    }

    public void Setlevel(int index,float colorAOn,float colorAOff){

        for(int i =0;i < levelElement.Length;i++){
            if(i < index){
                levelElement[i].color=new Color(1, 1, 1, colorAOn);
            }else{
                levelElement[i].color=new Color(1, 1, 1, colorAOff);
            }
        }
    }
}
