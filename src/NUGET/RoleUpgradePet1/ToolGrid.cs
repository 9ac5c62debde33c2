/*
 * Draws a level as a row of sprites: every sprite is first set to OffName, then the first N are
 * set to OnName, and the label shows "LV.N", with " (MAX)" added by ShowMaxGride.
 */
using UnityEngine;
using System.Collections.Generic;


public class ToolGrid : MonoBehaviour {

    public UILabel Level;
    public List<UISprite> GridSprite = new List<UISprite>();
    public int GridNum = 5;
    public string OnName;
    public string OffName;

    public void HideGrid()
    {
        for (int i = 0; i < GridSprite.Count; i++)
        {
            GridSprite[i].spriteName = OffName;
        }
    }

    public void ShowGrid(int _Value)
    {
        HideGrid();
        // Example: ShowGrid(3) lights sprites 0 to 2 and shows "LV.3". A value above
        // GridSprite.Count throws on the list index.
        for (int i = 0; i < _Value; i++)
        {
            GridSprite[i].spriteName = OnName;
        }
        Level.text = "LV."+_Value.ToString();
    }
    public void ShowMaxGride(int _Value)
    {
        HideGrid();
        for (int i = 0; i < _Value; i++)
        {
            GridSprite[i].spriteName = OnName;
        }
        Level.text = "LV." + _Value.ToString()+" (MAX)";
    }
}
