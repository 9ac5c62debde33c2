/*
 * Two-stage flip test for up to five sprites. Rotate turns each one from 0 to 90 degrees about Y,
 * and a oneShot callback named "change" plus the index then runs. Each changeN swaps in the back
 * sprite and turns the sprite on from 90 to 180 degrees over 2 s. changeSpriteTwo only sets the
 * shared sprite name and angle range that the changeN methods then apply.
 */
using UnityEngine;

public class RotateTest : MonoBehaviour
{

    /// <summary>
    /// Each element needs a TweenRotation and a UISprite, and both are fetched with GetComponent on
    /// every use.
    /// </summary>
    [SerializeField] private GameObject[] rotateArray;
    Vector3 from = Vector3.zero;
    Vector3 to = Vector3.zero;
    string backSpriteName;
    public  void Rotate()
    {
        for (int i = 0; i < rotateArray.Length; i++)
        {
            TweenRotation tr = rotateArray[i].GetComponent<TweenRotation>();
            rotateArray[i].transform.localRotation = new Quaternion(0,0,0,0);
            tr.from = Vector3.zero;
            tr.to =new Vector3(0,90,0);
            EventDelegate ed = new EventDelegate();
            ed.target = this;
            // The handler name is built from the index, and only change0 to change4 exist, so
            // indices above 4 have no handler.
            ed.methodName = "change" + i;
            ed.oneShot = true;
            rotateArray[i].GetComponent<TweenRotation>().onFinished.Clear();
            rotateArray[i].GetComponent<TweenRotation>().onFinished.Add(ed);
            rotateArray[i].GetComponent<TweenRotation>().PlayForward();
            Debug.LogError("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
        }
    }

    /// <summary>
    /// Called first by each changeN. Every call writes the same values, so the shared fields hold
    /// identical data whichever card calls it.
    /// </summary>
    void changeSpriteTwo()
    {
        backSpriteName = "beimian";
        from = new Vector3(0,90,0);
        to =new Vector3(0,180,0);
        Debug.LogError("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
    }
    void change0()
    {
        changeSpriteTwo();
        Debug.LogError("00000000000000000");
        rotateArray[0].GetComponent<UISprite>().spriteName = backSpriteName;
        // Clearing drops the first-half delegate, so the second half ends without another
        // callback. ResetToBeginning rewinds the finished tween so PlayForward runs again.
        rotateArray[0].GetComponent<TweenRotation>().onFinished.Clear();
        rotateArray[0].GetComponent<TweenRotation>().ResetToBeginning();
        // The second half takes 2 s, while the first half used the tween's own duration.
        rotateArray[0].GetComponent<TweenRotation>().duration = 2;
        rotateArray[0].GetComponent<TweenRotation>().from =from;
        rotateArray[0].GetComponent<TweenRotation>().to = to;
        rotateArray[0].GetComponent<TweenRotation>().PlayForward();
    }
    void change1()
    {
        changeSpriteTwo();
        // Same steps as change0, applied to element 1.
        rotateArray[1].GetComponent<UISprite>().spriteName = backSpriteName;
        rotateArray[1].GetComponent<TweenRotation>().onFinished.Clear();
        rotateArray[1].GetComponent<TweenRotation>().ResetToBeginning();
        rotateArray[1].GetComponent<TweenRotation>().duration = 2;
        rotateArray[1].GetComponent<TweenRotation>().from =from;
        rotateArray[1].GetComponent<TweenRotation>().to = to;
        rotateArray[1].GetComponent<TweenRotation>().PlayForward();
    }

    void change2()
    {
        changeSpriteTwo();
        Debug.LogError("222222222222222222222");
        // Same steps as change0, applied to element 2.
        rotateArray[2].GetComponent<UISprite>().spriteName = backSpriteName;
        rotateArray[2].GetComponent<TweenRotation>().onFinished.Clear();
        rotateArray[2].GetComponent<TweenRotation>().ResetToBeginning();
        rotateArray[2].GetComponent<TweenRotation>().duration = 2;
        rotateArray[2].GetComponent<TweenRotation>().from =from;
        rotateArray[2].GetComponent<TweenRotation>().to = to;
        rotateArray[2].GetComponent<TweenRotation>().PlayForward();
    }
    void change3()
    {
        changeSpriteTwo();
        Debug.LogError("33333333333333333333333333");
        // Same steps as change0, applied to element 3.
        rotateArray[3].GetComponent<UISprite>().spriteName = backSpriteName;
        rotateArray[3].GetComponent<TweenRotation>().onFinished.Clear();
        rotateArray[3].GetComponent<TweenRotation>().ResetToBeginning();
        rotateArray[3].GetComponent<TweenRotation>().duration = 2;
        rotateArray[3].GetComponent<TweenRotation>().from =from;
        rotateArray[3].GetComponent<TweenRotation>().to = to;
        rotateArray[3].GetComponent<TweenRotation>().PlayForward();
    }
    void change4()
    {
        changeSpriteTwo();
        Debug.LogError("4444444444444444");
        // Same steps as change0, applied to element 4.
        rotateArray[4].GetComponent<UISprite>().spriteName = backSpriteName;
        rotateArray[4].GetComponent<TweenRotation>().onFinished.Clear();
        rotateArray[4].GetComponent<TweenRotation>().ResetToBeginning();
        rotateArray[4].GetComponent<TweenRotation>().duration = 2;
        rotateArray[4].GetComponent<TweenRotation>().from =from;
        rotateArray[4].GetComponent<TweenRotation>().to = to;
        rotateArray[4].GetComponent<TweenRotation>().PlayForward();
    }
}
