/*
 * Builds a full-screen popup from a background item owned by a button controller, a title bar
 * button with a back arrow on its left and an icon on its right, and a vertical list filling the
 * area under the bar. onAwake creates and wires these children once. After that, screen changes,
 * size changes and explicit Update calls all run update_presentation, which sizes everything from
 * the camera's world view, while layer and transparency changes are copied to each child. Clicking
 * the bar hides the popup layer and destroys the popup's object, and onDestroy reports the close
 * through onClosePopUp before tearing the base down.
 */
using System.Collections.Generic;
using UnityEngine;

public class syvelinGui3dPopUpProController : syvelinIGui3dBaseController, syvelinIGui3dEvePopUpProController
{
    /// <summary>
    /// Supplies the popup's background item and text; item, text, label, zHeight and Update all
    /// delegate to it.
    /// </summary>
    private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
    private syvelinIGui3dButtonProController _bar = null;
    private syvelinIGui3dListProController _list = null;

    /// <summary>
    /// When true, update_presentation gives every list child the whole list area at the list's
    /// origin, so the children share one full-size slot instead of being laid out apart.
    /// </summary>
    private bool _oneItem = true;

    public bool oneItem
    {
        get
        {
            return this._oneItem;
        }
        set
        {
            this._oneItem = value;
        }
    }

    private syvelinGui3dEvePopUpProEvent _onClosePopUp = null;
    public syvelinGui3dEvePopUpProEvent onClosePopUp
    {
        get
        {
            return this._onClosePopUp;
        }
        set
        {
            this._onClosePopUp = value;
        }
    }

    public syvelinIGui3dListProController list
    {
        get
        {
            return this._list;
        }
    }

    private syvelinGui3dMesh _back = null;
    private syvelinGui3dMesh _icon = null;

    public Texture2D iconTexture
    {
        get
        {
            return this._icon.texture;
        }
        set
        {
            // Setting the texture, size or offset rebuilds the icon mesh through Update; setting
            // the color does not.
            this._icon.texture = value;
            this._icon.Update();
        }
    }

    public Color32 iconColor
    {
        get
        {
            return this._icon.color;
        }
        set
        {
            this._icon.color = value;
        }
    }

    public Vector2 iconTextureSize
    {
        get
        {
            return this._icon.textureSize;
        }
        set
        {
            this._icon.textureSize = value;
            this._icon.Update();
        }
    }

    public Vector2 iconTextureOffset
    {
        get
        {
            return this._icon.textureOffset;
        }
        set
        {
            this._icon.textureOffset = value;
            this._icon.Update();
        }
    }

    public string title
    {
        get
        {
            // title reads and writes the bar button's text and refreshes it, while label below
            // writes the base item's text without calling Update on it.
            return this._bar.text.text;
        }
        set
        {
            this._bar.text.text = value;
            this._bar.text.Update();
        }
    }

    public syvelinIGui3dItem item
    {
        get
        {
            return this._base.item;
        }
    }

    public syvelinIGui3dMeshText text
    {
        get
        {
            return this._base.text;
        }
    }

    /// <summary>
    /// Depth of the popup's root, captured in onAwake after the base controller has placed it;
    /// zHeight adds it to the base controller's own zHeight.
    /// </summary>
    private float _zHeight = 0.0f;
    public float zHeight
    {
        get
        {
            return this._base.zHeight + this._zHeight;
        }
    }

    public void Update()
    {
        this._base.Update();
        this.update_presentation();
    }

    public string label
    {
        get
        {
            return this._base.text.text;
        }
        set
        {
            this._base.text.text = value;
        }
    }



    public void onAwake(MonoBehaviour behaviour)
    {
        // The lines that follow use the base's item and text, so the base is initialised first.
        this._base.onAwake(behaviour);

        this._base.item.name = "popUp";

        this.item.onScreenChangedCallback += this.onScreenChanged;
        this.item.onLayerChangedCallback += this.onLayerChanged;
        this.item.onSizeChangedCallback += this.onSizeChanged;
        this.item.onTransparencyCallback += this.onTransparencyChanged;

        this.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
        this.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBackgroundTexture;
        // The vertical texture scale depends on the row height; for example, a row height of 0.5
        // gives a vertical scale of 4.
        this.item.mesh.textureSize = new Vector2(1.0f, 2.0f / msUtility.CalculateHeightRow(0.0f));

        this.text.anchor = TextAnchor.MiddleLeft;
        this.text.Update();

        this._bar = syvelin.Unity.Gui.System.CreateButton();
        this._bar.item.transform.parent = this._base.item.transform;
        this._bar.item.name = "bar";
        this._bar.onGfxStateCallback += this.onGfxState;
        this._bar.text.anchor = TextAnchor.MiddleLeft;
        this._bar.text.Update();
        // The title font is 30% of one row height, matching the bar, which update_presentation
        // makes one row high.
        this._bar.text.fontSize = msUtility.CalculateHeightRow(0.0f) * 0.3f;
        this._bar.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBarBackground;
        this._bar.item.mesh.color = Color.white;

        GameObject backArrow = new GameObject("arrowBack");
        backArrow.transform.parent = this._bar.item.transform;
        this._back = new syvelinGui3dMesh();
        this._back.Init(backArrow);
        this._back.gameObject.name = "backArrow";
        this._back.color = Color.white;
        this._back.texture = syvelin.Unity.Gui.System.skin.icons.texture;
        // Icon atlas entries carry size in x,y and offset in z,w; the right-pointing arrow is
        // turned 180 degrees so it points back.
        Vector4 iconData = syvelin.Unity.Gui.System.skin.icons.Get("arrow_right");
        this._back.textureSize = new Vector2(iconData.x, iconData.y);
        this._back.textureOffset = new Vector2(iconData.z, iconData.w);
        this._back.RotateUV(180.0f);
        this._back.Update();

        // Assigned with =, so this replaces any earlier click handler on the bar. The whole bar is
        // the close control: it hides the popup layer and destroys the root object, bar included.
        this._bar.onClickedCallback = (sender) =>
        {
            syvelin.Unity.Gui.System.HideLayerPopUp();
            GameObject.Destroy(this._base.item.gameObject);
        };

        this._zHeight = this._base.item.transform.localPosition.z;

        GameObject icon = new GameObject("icon");
        icon.transform.parent = this._bar.item.transform;
        this._icon = new syvelinGui3dMesh();
        this._icon.Init(icon);
        this._icon.gameObject.name = "icon";
        this._icon.Update();

        this._list = syvelin.Unity.Gui.System.CreateList();
        this._list.item.transform.parent = this._base.item.transform;
        // The list draws no background or outline and neither scrolls nor shows a scroll bar, so
        // only its children appear on the popup background.
        this._list.item.mesh.texture = null;
        this._list.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        this._list.item.name = "List";
        this._list.horizontal = false;
        this._list.scrollBar.item.isActive = false;
        this._list.outline = false;
        this._list.centerItems = true;
        this._list.scrollable = false;
    }

    public void onDestroy()
    {
        // Listeners hear about the close while the base controller is still intact.
        if(this._onClosePopUp != null)
            this._onClosePopUp(this);

        this._base.onDestroy();
    }

    private void onScreenChanged(float w, float h)
    {
        this.update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // A chained assignment gives the list, icon, base, bar and arrow the layer of the object
        // that changed.
        this._list.item.layer = this._icon.gameObject.layer = this._base.item.layer = this._bar.item.layer = this._back.gameObject.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        this.update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        this._list.item.transparency = this._icon.transparency = this._base.item.transparency = this._bar.item.transparency = this._back.transparency = transparency;
    }

    private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
    {

    }


    void update_presentation()
    {
        // The popup covers the camera's whole world view and is anchored at its top-left corner,
        // so children are placed at negative y, downward from that corner.
        this._base.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, syvelin.Unity.Gui.System.mainCamera.worldViewDelta.y);
        this._base.item.transform.localPosition = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x, syvelin.Unity.Gui.System.mainCamera.worldViewMax.y, this._base.item.transform.localPosition.z);

        // The bar is one row high across the full width and sits 0.01 in front of the background.
        this._bar.item.size = new Vector3(this._base.item.size.x, msUtility.CalculateHeightRow(0.0f), this._bar.item.size.z);
        this._bar.item.transform.localPosition = new Vector3(this._bar.item.transform.localPosition.x, this._bar.item.transform.localPosition.y, -(0.01f));

        // The back arrow is a quarter row wide and a third taller than the title text, centred
        // vertically at the bar's left edge and 0.001 in front of it at every layout; for example,
        // a bar height of 1.0 and an arrow height of 0.4 put it at y -0.3.
        this._back.size = new Vector3((msUtility.CalculateHeightRow(0.0f) / 4.0f), this._bar.text.textBounds.size.y + (this._bar.text.textBounds.size.y / 3.0f), 0.0f);
        this._back.gameObject.transform.localPosition = new Vector3(0.0f, -(this._bar.item.size.y - this._back.size.y) / 2.0f, -0.001f);

        // The icon is a square of 75% of the bar height, flush with the bar's right edge and
        // centred vertically; for example, a 10 by 1 bar gives a 0.75 icon at x 9.25, y -0.125.
        this._icon.size = new Vector3(this._bar.item.size.y * 0.75f, this._bar.item.size.y * 0.75f, 0.0f);
        this._icon.gameObject.transform.localPosition = new Vector3(this._bar.item.size.x - this._icon.size.x, -(this._bar.item.size.y - this._icon.size.y) / 2.0f, this._bar.item.transform.localPosition.z - 0.001f);

        
        // The title starts 1.2 arrow widths from the left so it clears the arrow; with a row
        // height of 1.0 the arrow is 0.25 wide and the text is offset 0.3.
        this._bar.text.offset = new Vector3(this._back.size.x * 1.2f, 0.0f, 0.0f);
        this._bar.text.Update();

        this._back.Update();
        this._icon.Update();


        // The list fills what the bar leaves: full width, the total height minus the bar height,
        // placed directly below the bar.
        this._list.item.size = new Vector3(this._base.item.size.x, this._base.item.size.y - this._bar.item.size.y);
        this._list.item.transform.localPosition = new Vector3(0.0f, -this._bar.item.size.y, -0.001f);

        if(this._oneItem)
            foreach(syvelinIGui3dBaseController child in this._list.children)
            {
                child.item.size = this._list.item.size;
                child.item.transform.localPosition = new Vector3(0.0f, 0.0f, child.item.transform.localPosition.z);
            }

        this._list.Update();
    }
}
