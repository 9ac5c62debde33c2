/*
 * Placed on each avatar option. A click first resets every sibling to white, then tints this
 * option grey (188) and sets the "Photo" sprite, found two levels up, to this option's GameObject
 * name. Each option object must therefore be named after a sprite in the Photo sprite's atlas.
 */
using UnityEngine;

public class PhotoSelect : MonoBehaviour
{
    private UIAtlas uiAtlas;

    private int currentNo;
    private UISprite currentSprite;

    private UISprite photoSprite;

    private Transform parentTran;

    private UISprite sprite;

    void Start()
    {
        photoSprite = gameObject.transform.parent.parent.FindChild("Photo").GetComponent<UISprite>();
        currentSprite = GetComponent<UISprite>();
        parentTran = gameObject.transform.parent;
    }

    void OnClick()
    {
        recoverPhotoSelect();
        currentSprite.color = new Color32((byte)188, (byte)188, (byte)188, (byte)255);
        photoSprite.spriteName = currentSprite.name;
    }

    private void recoverPhotoSelect()
    {
        for (int i = 0; i < parentTran.childCount; i++)
        {
            // IsChildOf is true for every direct child, including this option, so all of them are
            // reset before the new tint is applied.
            if (parentTran.GetChild(i).IsChildOf(parentTran))
            {
                sprite = parentTran.GetChild(i).GetComponent<UISprite>();
                sprite.color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
            }
        }
    }
}
