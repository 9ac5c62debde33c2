/*
 * Animates a vertical list of UI items when one of them expands or folds: items below the chosen
 * one tween by distance over 0.2 seconds, and that item's BoxCollider is resized to its new
 * height. Called on the same index, onFold undoes each move made by onExpand.
 */
using UnityEngine;
public class UIaExpandList : MonoBehaviour {

public  GameObject[] Itemlist = new GameObject[4];
public  static bool b_lock = false;
public int distance = 1;
public void onExpand( int index){
	
    for (int i=index+1;i< Itemlist.Length;i++)
    {
        TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition + new Vector3(0, -distance, 0));
    }
     // Nothing lies below the last item, so the whole list moves up by distance instead; e.g. with
     // four items and index 3, every item rises 1 unit.
     if (index == Itemlist.Length - 1)
     {
         for (int i = 0; i < Itemlist.Length; i++)
         {
             TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition + new Vector3(0, distance, 0));
         }
     }
    Itemlist[index].GetComponent<BoxCollider>().center = new Vector3(0, -45, 0);
    Itemlist[index].GetComponent<BoxCollider>().size = new Vector3(650,240,0);
}

public void onFold(int index)
{
    for (int i = index + 1; i < Itemlist.Length; i++)
    {

        TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition - new Vector3(0, -distance, 0));
    }
    if (index == Itemlist.Length - 1)
    {
        for (int i = 0; i < Itemlist.Length; i++)
        {

            TweenPosition.Begin(Itemlist[i], 0.2f, Itemlist[i].transform.localPosition + new Vector3(0, -distance, 0));
        }
    }
    Itemlist[index].GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
    Itemlist[index].GetComponent<BoxCollider>().size = new Vector3(650, 150, 0);
}

}
