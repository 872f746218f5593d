/*
 * A widget with write-only setters for its label text and icon sprite. On Start it binds its
 * GameUIAnchor to the UI camera and refreshes it so it is positioned.
 */
using UnityEngine;

public class IconSceneInfo : MonoBehaviour
{
    public UILabel info;
    public UISprite icon;

    public string Sprite
    {
        set 
        {
            this.icon.spriteName = value;
        }
    }

    public string TextInfo
    {
        set { this.info.text = value; }
    }

    void Start()
    {
        UnityEngine.Camera cam = CommonFunction.getUICamera().camera;
        GameUIAnchor anchor = this.GetComponent<GameUIAnchor>();
        anchor.uiCamera = cam;
        anchor.refresh();
    }
}
