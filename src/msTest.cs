/*
 * Sets up a syvelin 3D GUI scene in Unity and supplies factory methods that build each kind of Eve
 * control. Awake points the settings store at a file in the user-data directory, creates it,
 * initializes the GUI system with this component and builds one remote-control row; OnDestroy
 * terms the GUI system. Most factories follow one sequence: CreateObject, AddComponent, take the
 * component's syvelinController, size it from the main camera's world view and the row height, put
 * it on the main layer, align it, call Update and return the controller. Because they read
 * mainCamera, mainLayerID and skin from syvelin.Unity.Gui.System, those factories only work after
 * Init has run. Some controls wire callbacks that build further controls on demand, and
 * create_login links the login UI to account storage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Unity calls Awake and OnDestroy on this component. The remaining methods are builders, and most
/// of them are static, so other code can call them without an instance of this class.
/// </summary>
public class msTest : MonoBehaviour
{
    private void Awake()
    {
        try
        {
            // The settings path is the user-data directory, the separator character and the file
            // name joined with no other checks. For example, a directory "/data" with separator
            // '/' gives "/data/setting.eden".
            syvelin.Storage.Data.Setting.pathDb = string.Concat(syvelin.Globals.DirectoryUserData,
                                    syvelin.Globals.DirectorySeparatorChar,
                                    "setting.eden");
            // Create is called only after pathDb has been assigned, so it runs with the path above
            // already in place.
            syvelin.Storage.Data.Setting.Create();
            // Init has to come before the factory call below, because create_remoteControlRow
            // reads mainCamera, mainLayerID and the skin through syvelin.Unity.Gui.System. This
            // MonoBehaviour is passed in as the first argument.
            syvelin.Unity.Gui.System.Init(this, 60, true, syvelinEGui3dSkinPro.Eve);
            // This row is the only control built at start-up. Its click handler builds the popup
            // and the remote control later, when the row is clicked.
            create_remoteControlRow("test");
        }
        catch (Exception ex)
        {
            // An exception in any step is logged and swallowed. The remaining steps of the try
            // block are skipped (if settings creation throws, the GUI system is never
            // initialized), but Unity never receives the exception.
            syvelin.Console.WriteLine(ex);
        }

    }

    /// <summary>
    /// Releases the GUI system that Awake initialized. A failure here is only logged, so
    /// destruction of the component still completes.
    /// </summary>
    private void OnDestroy()
    {
        try
        {

            syvelin.Unity.Gui.System.Term();
        }
        catch (Exception ex)
        {
            syvelin.Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Builds a draggable MyItem labelled "Eve Row", 1.5 by 0.15 world units, on the main layer and
    /// centred on screen.
    /// </summary>
    private void create_myitem()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        MyItem s = o.AddComponent<MyItem>();
        // Every setting goes through the controller taken from the newly added component, not
        // through the component itself.
        IMyItemController c = s.syvelinController;
        c.label = "Eve Row";
        c.item.isDraggable = true;
        c.item.size = new Vector3(1.5f, 0.15f, 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
    }

    /// <summary>
    /// Fills a scrollable vertical popup with thirty rows: ten pulse rows, then ten lock rows, then
    /// ten slider rows, in that order.
    /// </summary>
    public void createPopUpListClassic()
    {

        syvelinIGui3dEvePopUpProController popup = create_popUp();
        // With oneItem false the popup list can hold many rows. The remote-control row handler
        // below sets it to true because it shows a single control.
        popup.oneItem = false;

        popup.list.scrollable = true;
        popup.list.horizontal = false;

        // The three loops differ only in the factory they call. Each group names its rows "0" to
        // "9", so row names repeat across the groups and can't be used to identify a row.
        for (int i = 0; i < 10; i++)
        {
            syvelinIGui3dBaseController r = create_rowPulse(i.ToString());
            // The width the factory computed is replaced by the popup's width. The height is one
            // row height, so each row fills the popup horizontally.
            r.item.size = new Vector3(popup.item.size.x, msUtility.CalculateHeightRow(0));
            r.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBackgroundTexture;
            r.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            // Update runs after the size and mesh changes and before AddItem, so the list receives
            // each row in its final form.
            r.Update();
            popup.list.AddItem(r);
        }
        for (int i = 0; i < 10; i++)
        {
            var r = create_rowLock(i.ToString());
            r.item.size = new Vector3(popup.item.size.x, msUtility.CalculateHeightRow(0));
            r.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBackgroundTexture;
            r.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            r.Update();
            popup.list.AddItem(r);
        }
        for (int i = 0; i < 10; i++)
        {
            var r = create_rowSlider(i.ToString());
            r.item.size = new Vector3(popup.item.size.x, msUtility.CalculateHeightRow(0));
            r.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBackgroundTexture;
            r.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            r.Update();
            popup.list.AddItem(r);
        }
    }



    /// <summary>
    /// Builds a button matrix directly with new GameObject instead of CreateObject, under the given
    /// parent and on the given layer. It reads nothing from the GUI system.
    /// </summary>
    public static syvelinIGui3dEveButtonMatrixProController CreateButtonMatrix(Transform parent, int layerID)
    {
        var obj = new GameObject("syvelin.Unity.ButtonMatrix");
        obj.transform.parent = parent;
        // The BoxCollider is added and sized to 1 by 1 by 0 before the matrix component is
        // attached.
        BoxCollider c = obj.AddComponent<BoxCollider>();
        c.size = new Vector3(1f, 1f, 0f);
        syvelinGui3dEveButtonMatrixPro b = obj.AddComponent<syvelinGui3dEveButtonMatrixPro>();
        b.syvelinController.item.layer = layerID;
        return b.syvelinController;
    }

    /// <summary>
    /// Same construction as CreateButtonMatrix, but the matrix has no parent and uses the main
    /// layer. It also gets a 6,2 matrix, top-left alignment and a resize handle.
    /// </summary>
    public static syvelinIGui3dEveButtonMatrixProController CreateButtonMatrixTest()
    {
        var obj = new GameObject("syvelin.Unity.ButtonMatrix");
        obj.transform.parent = null;
        BoxCollider c = obj.AddComponent<BoxCollider>();
        c.size = new Vector3(1f, 1f, 0f);
        syvelinGui3dEveButtonMatrixPro b = obj.AddComponent<syvelinGui3dEveButtonMatrixPro>();
        b.syvelinController.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // CreateMatrix runs before alignment, so AlignToScreen positions the control after its
        // cells exist.
        b.syvelinController.CreateMatrix(6, 2);
        b.syvelinController.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
        // Attaches a resize handle to the matrix through attactToResize. The handle's controller
        // is not kept here.
        attactToResize(b.syvelinController);
        return b.syvelinController;

    }




    /// <summary>
    /// Creates the main list on the main layer and leaves its size at whatever the component sets
    /// by default. No size or alignment is applied here.
    /// </summary>
    public static syvelinIGui3dEveMainListProController create_mainList()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveMainListPro e = o.AddComponent<syvelinGui3dEveMainListPro>();
        syvelinIGui3dEveMainListProController c = e.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;

        c.item.name = "mainList";
        return c;
    }

    /// <summary>
    /// Builds a popup that covers the whole camera view: its size is worldViewDelta in x and y, and
    /// it is centred. Its text starts empty.
    /// </summary>
    public static syvelinIGui3dEvePopUpProController create_popUp()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEvePopUpPro e = o.AddComponent<syvelinGui3dEvePopUpPro>();
        syvelinIGui3dEvePopUpProController c = e.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, syvelin.Unity.Gui.System.mainCamera.worldViewDelta.y);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        // Depth is set after AlignToScreen and reuses the aligned x and y. Only z changes, to
        // -0.001 in local space.
        c.item.transform.localPosition = new Vector3(c.item.transform.localPosition.x, c.item.transform.localPosition.y, -0.001f);
        c.text.text = string.Empty;
        // The text controller is updated on its own right after the text is cleared. The popup
        // controller itself is not updated here.
        c.text.Update();
        return c;
    }

    /// <summary>
    /// Creates a list two world units tall and aligns it top-left.
    /// </summary>
    public static syvelinIGui3dEveListProController create_EveList()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveListPro e = o.AddComponent<syvelinGui3dEveListPro>();
        syvelinIGui3dEveListProController c = e.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // The width comes from worldViewMax.x, the view's maximum x coordinate. Most other
        // factories here use worldViewDelta.x, the view's width.
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMax.x, 2f, c.item.size.z);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);

        c.item.name = "EveList";
        return c;
    }
    /// <summary>
    /// Creates a row list two units tall, aligned top-left.
    /// </summary>
    public static syvelinIGui3dEveRowListProController create_eveRowList()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowListPro e = o.AddComponent<syvelinGui3dEveRowListPro>();
        syvelinIGui3dEveRowListProController c = e.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // The width is the view width minus one row height. For example, a view width of 4 and a
        // row height of 0.4 give 3.6.
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2f, c.item.size.z);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);

        c.item.name = "EveRowList";
        return c;
    }
    /// <summary>
    /// Creates a square preset button whose sides are each one row height, centred on screen, and
    /// updates it before returning.
    /// </summary>
    public static syvelinIGui3dEveButtonPresetProController create_eveButtonPreset()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveButtonPresetPro b = o.AddComponent<syvelinGui3dEveButtonPresetPro>();
        syvelinIGui3dEveButtonPresetProController c = b.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // Both x and y use CalculateHeightRow(0). The two-argument Vector3 constructor leaves z at
        // 0.
        c.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0));
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.item.name = "EvePresetButton";
        c.Update();
        return c;
    }
    /// <summary>
    /// Creates a chronothermostat control that spans the view width, is two units tall, is aligned
    /// top-left and takes the caller's name.
    /// </summary>
    public static syvelinIGui3dEveChronothermostatProController create_eveChronothermostat(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveChronothermostatPro e = o.AddComponent<syvelinGui3dEveChronothermostatPro>();
        syvelinIGui3dEveChronothermostatProController c = e.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // Here -0.001 is the z component of the size, not of the position.
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 2f, -0.001f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Creates a vertical tab list with a transparent background, no scroll bar and no outline,
    /// with its items centred.
    /// </summary>
    public static syvelinIGui3dEveTabListProController create_eveTabList()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveTabListPro e = o.AddComponent<syvelinGui3dEveTabListPro>();
        syvelinIGui3dEveTabListProController c = e.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.mesh.texture = null;
        // Clearing the texture and setting the colour to all-zero RGBA hides the list's own mesh,
        // so only its items show.
        c.item.mesh.color = new Color32(0, 0, 0, 0);
        c.list.horizontal = false;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2, 0);
        // x starts one row height in from the left edge of the view. y is 1 plus the height, so
        // with a height of 2 the list sits at y = 3, and z is kept. The width is the view width
        // minus one row height, so the right edge lines up with the view.
        c.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0),
            1 + c.item.size.y, c.item.transform.position.z);
        // The scroll bar item is deactivated, not removed, so the list still owns it.
        c.list.scrollBar.item.isActive = false;
        c.list.outline = false;
        c.item.name = "tabList";
        c.list.centerItems = true;
        return c;
    }

    /// <summary>
    /// Builds a drop-down row. All the row factories below share these sizing steps: w is the view
    /// width minus one row height h, the row is w + h/4 wide and h tall, the font is 0.3h and the
    /// text is offset 0.25h to the right. For example, a view width 4 and h 0.4 give a width of
    /// 3.7, a font of 0.12 and an offset of 0.1.
    /// </summary>
    public static syvelinIGui3dEveRowDropDownProController create_rowDropDown(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowDropDownPro r = o.AddComponent<syvelinGui3dEveRowDropDownPro>();
        syvelinIGui3dEveRowDropDownProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        // The feedback bar is hidden before Update, so the first render already reflects it.
        c.isFeedbackBarVisible = false;
        c.Update();
        // The name is assigned after Update.
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// A row builder that, unlike the others, sets its initial value to true before Update.
    /// </summary>
    public static syvelinIGui3dEveRowPulseProController create_rowPulse(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowPulsePro r = o.AddComponent<syvelinGui3dEveRowPulsePro>();
        syvelinIGui3dEveRowPulseProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        // SetValue comes before Update, so the row's first render shows the set value.
        c.SetValue(true);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Builds a loader that covers the whole camera view and is centred, with row-scaled text. It
    /// takes no name and keeps its default one.
    /// </summary>
    public static syvelinIGui3dEveLoaderProController create_Loader()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveLoaderPro r = o.AddComponent<syvelinGui3dEveLoaderPro>();
        syvelinIGui3dEveLoaderProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, syvelin.Unity.Gui.System.mainCamera.worldViewDelta.y);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.Update();
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the feedback bar hidden.
    /// </summary>
    public static syvelinIGui3dEveRowInfoColorProController create_rowInfoColor(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowInfoColorPro r = o.AddComponent<syvelinGui3dEveRowInfoColorPro>();
        syvelinIGui3dEveRowInfoColorProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Same steps as create_rowInfoColor, applied to the text variant of the component.
    /// </summary>
    public static syvelinIGui3dEveRowInfoColorTextProController create_rowInfoColorText(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowInfoColorTextPro r = o.AddComponent<syvelinGui3dEveRowInfoColorTextPro>();
        syvelinIGui3dEveRowInfoColorTextProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the switch starting at false.
    /// </summary>
    public static syvelinIGui3dEveRowSwitchProController create_rowSwitch(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowSwitchPro r = o.AddComponent<syvelinGui3dEveRowSwitchPro>();
        syvelinIGui3dEveRowSwitchProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        // The initial value false is set before Update.
        c.SetValue(false);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Row-sized days control whose text is cleared. It takes no parameter and is always named
    /// "eveDay", so several of them share one name.
    /// </summary>
    public static syvelinIGui3dEveDaysProController create_eveDay()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveDaysPro r = o.AddComponent<syvelinGui3dEveDaysPro>();
        syvelinIGui3dEveDaysProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.text = string.Empty;
        c.Update();
        c.item.name = "eveDay";
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the feedback bar hidden.
    /// </summary>
    public static syvelinIGui3dEveRowScenarioProController create_rowScenario(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowScenarioPro r = o.AddComponent<syvelinGui3dEveRowScenarioPro>();
        syvelinIGui3dEveRowScenarioProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Standard row sizing. The shutter starts with SetValue(1), set before Update.
    /// </summary>
    public static syvelinIGui3dEveRowShutterProController create_rowShutter(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowShutterPro r = o.AddComponent<syvelinGui3dEveRowShutterPro>();
        syvelinIGui3dEveRowShutterProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.SetValue(1);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the feedback bar hidden. The popup builder above resizes these
    /// rows again to its own width.
    /// </summary>
    public static syvelinIGui3dEveRowSliderProController create_rowSlider(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowSliderPro r = o.AddComponent<syvelinGui3dEveRowSliderPro>();
        syvelinIGui3dEveRowSliderProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the feedback bar hidden.
    /// </summary>
    public static syvelinIGui3dEveRowSeekerProController create_rowSeeker(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowSeekerPro r = o.AddComponent<syvelinGui3dEveRowSeekerPro>();
        syvelinIGui3dEveRowSeekerProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Standard row sizing plus the tuner's range, step, digit count and unit, all copied straight
    /// from the arguments without any check.
    /// </summary>
    public static syvelinIGui3dEveRowTunerProController create_rowTuner(string name, float minValue, float maxValue, float increment, int numberOfDigit, string measurementUnit)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowTunerPro r = o.AddComponent<syvelinGui3dEveRowTunerPro>();
        syvelinIGui3dEveRowTunerProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        // The range and format settings are all assigned before Update, so the first render uses
        // them. Nothing here checks that minValue is below maxValue or that increment is positive.
        c.minValue = minValue;
        c.maxValue = maxValue;
        c.increment = increment;
        c.numberOfDigit = numberOfDigit;
        c.measurementUnit = measurementUnit;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Builds a chronothermostat slider that spans the view width and is two thirds of a row tall.
    /// For example, a row height of 0.45 gives 0.3. It is neither aligned nor named.
    /// </summary>
    public static syvelinIGui3dEveChronothermostatSliderProController create_chronothermostatSlider()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveChronothermostatSliderPro r = o.AddComponent<syvelinGui3dEveChronothermostatSliderPro>();
        syvelinIGui3dEveChronothermostatSliderProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0) / 1.5f, 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.Update();
        return c;
    }
    /// <summary>
    /// Builds the full-screen login control, fills it from stored accounts and links its callbacks
    /// back to that storage.
    /// </summary>
    public static syvelinIGui3dLoginProController create_login()
    {
        // The login control comes from the GUI system's own CreateLogin, not from CreateObject and
        // AddComponent.
        var oLogin = syvelin.Unity.Gui.System.CreateLogin();
        var size = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
        // worldViewDelta is copied and its z set to 0, so the control has no depth.
        size.z = 0;
        oLogin.item.size = size;
        oLogin.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        // On every screen change the lambda reads the view size again, resizes the control and
        // centres it. It also reassigns the captured size variable each time.
        oLogin.item.onScreenChangedCallback += (float w, float h) =>
        {
            size = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
            size.z = 0;
            oLogin.item.size = size;
            oLogin.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        };

        // The accounts object is captured by the callbacks below, so it stays alive as long as
        // they are attached to the control.
        syvelinAccounts accounts = new syvelinAccounts();
        accounts.LoadStorage();

        // Favourite accounts are added first, so they come before the other accounts in the order
        // of AddLogin calls. Each favourite is also logged.
        for (int i = 0; i < accounts.favoriteAccounts.Count; i++)
        {
            var a = accounts.favoriteAccounts[i];
            syvelin.Console.WriteLine(a);
            // Each stored account is copied field by field into a Login value, including its
            // password.
            syvelinGui3dLoginProController.Login l = new syvelinGui3dLoginProController.Login(a.name, a.host, a.user, a.password, a.isFavorite, a.color, a.colorName, a.image);
            oLogin.AddLogin(l);
        }
        for (int i = 0; i < accounts.accounts.Count; i++)
        {
            var a = accounts.accounts[i];
            syvelinGui3dLoginProController.Login l = new syvelinGui3dLoginProController.Login(a.name, a.host, a.user, a.password, a.isFavorite, a.color, a.colorName, a.image);
            oLogin.AddLogin(l);
        }
        // The default account is added only when both lists are empty, so the control always has
        // at least one entry.
        if (accounts.favoriteAccounts.Count == 0 && accounts.accounts.Count == 0)
        {
            var a = accounts.defaultAccount;
            syvelinGui3dLoginProController.Login l = new syvelinGui3dLoginProController.Login(a.name, a.host, a.user, a.password, a.isFavorite, a.color, a.colorName, a.image);
            oLogin.AddLogin(l);
        }
        // A connect request is only logged here; nothing is stored.
        oLogin.onConnectLoginCallback += (sender, login) =>
        {
            syvelin.Console.WriteLine("Connect to :" + login);
        };
        // Removal deletes the stored account by connection name.
        oLogin.onRemovedLoginCallback += (sender, login) =>
        {
            syvelin.Console.WriteLine("Removed :" + login);
            accounts.RemoveStorage(login.connectionName);
        };
        // The favourite flag is written to storage using the login's current isFavorite value.
        oLogin.onFavoriteCallback += (sender, login) =>
        {
            syvelin.Console.WriteLine("Favorite :" + login);
            accounts.SetFavoriteStorage(login.connectionName, login.isFavorite);
        };
        // An edit turns both the old and the new Login back into syvelinAccount objects and passes
        // both to ChangeStorage, old first.
        oLogin.onChangeLoginCallback += (sender, newLogin, oldLogin) =>
        {
            syvelin.Console.WriteLine("Login changed from " + oldLogin + " to " + newLogin);
            syvelinAccount newAccount = new syvelinAccount();
            newAccount.name = newLogin.connectionName;
            newAccount.host = newLogin.hostAddress;
            newAccount.user = newLogin.userName;
            newAccount.password = newLogin.userPassword;
            newAccount.isFavorite = newLogin.isFavorite;
            newAccount.color = newLogin.color;
            newAccount.colorName = newLogin.colorName;
            newAccount.image = newLogin.image;
            syvelinAccount oldAccount = new syvelinAccount();
            oldAccount.name = oldLogin.connectionName;
            oldAccount.host = oldLogin.hostAddress;
            oldAccount.user = oldLogin.userName;
            oldAccount.password = oldLogin.userPassword;
            oldAccount.isFavorite = oldLogin.isFavorite;
            oldAccount.color = oldLogin.color;
            oldAccount.colorName = oldLogin.colorName;
            oldAccount.image = oldLogin.image;
            // The old account is passed along with the new one, presumably so storage can find the
            // entry it replaces.
            accounts.ChangeStorage(oldAccount, newAccount);
        };

        return oLogin;
    }
    /// <summary>
    /// Builds a plain row that spans the whole view width and is one row tall. It is not aligned.
    /// </summary>
    public static syvelinIGui3dEveRowProController create_row(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowPro r = o.AddComponent<syvelinGui3dEveRowPro>();
        syvelinIGui3dEveRowProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Builds a remote control filled with random data: nine sources, each with one to nine numeric
    /// options. It also sets command times and four function buttons.
    /// </summary>
    public static syvelinIGui3dEveRemoteControlProController create_remoteControlTest()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRemoteControlPro r = o.AddComponent<syvelinGui3dEveRemoteControlPro>();
        syvelinIGui3dEveRemoteControlProController c = r.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;

        // Nine source labels, two of them long, with "MENU", "PLAY" and "FP" each appearing twice.
        string[] sourceName = new string[] {
            "Quanto mi piace scrivere testi lunghissimi molto lunghi lunghi",
            "MENU",
            "PLAY",
            "FP",
            "FF",
            "MENU",
            "PLAY",
            "Quanto mi piace scrivere testi lunghissimi",
            "FP"
        };
        // These empty arrays are replaced on every pass of the loop below, so each source receives
        // its own new arrays.
        string[] options = new string[0];
        Texture2D[] icons = new Texture2D[0];
        Color32[] iconsColor = new Color32[0];
        // The generator is created without a seed, so each call builds a different set of options
        // and colours.
        System.Random Rand = new System.Random();
        for (int i = 0; i < sourceName.Length; i++)
        {
            // Next(1, 10) returns a value from 1 to 9, so every source has at least one option.
            int count = Rand.Next(1, 10);
            options = new string[count];
            icons = new Texture2D[count];
            iconsColor = new Color32[count];
            // Each option label is a number from 0 to 99. Every option uses the skin's item
            // background texture.
            for (int j = 0; j < count; j++)
            {
                options[j] = Rand.Next(0, 100).ToString();
                icons[j] = syvelin.Unity.Gui.System.skin.itemBackgroundTexture;
                // Next(0, 255) returns 0 to 254 for each channel, and alpha is always 255, so
                // every colour is opaque.
                iconsColor[j] = new Color32((byte)Rand.Next(0, 255), (byte)Rand.Next(0, 255), (byte)Rand.Next(0, 255), 255);
            }

            // The last argument is the flag that create_remoteControl passes as numericPad. It is
            // true when Next(2) returns 0, about half the time.
            c.SetUpListChildren(sourceName[i], syvelin.Unity.Gui.System.skin.itemBackgroundTexture, new Color32((byte)Rand.Next(0, 255), (byte)Rand.Next(0, 255), (byte)Rand.Next(0, 255), 255), options, icons, iconsColor, Rand.Next(2) >= 1 ? false : true);
        }
        // Option clicks are only logged, with the source ID and the option ID.
        c.onDownElementClick += (sender, sourceID, optionID) =>
        {
            Debug.Log("source : " + sourceID + "option : " + optionID);
        };

        // Numbers entered for a source are only logged.
        c.onNumberCallback += (sender, sourceID, number) =>
        {
            Debug.Log(sourceID + " " + number);
        };
        // Nine commands get times from 0.1 to 0.9 in steps of 0.1, one per command, in the order
        // listed.
        c.setCommandTime(0.1f, msNavigatorCommand.click);
        c.setCommandTime(0.2f, msNavigatorCommand.down);
        c.setCommandTime(0.3f, msNavigatorCommand.function0);
        c.setCommandTime(0.4f, msNavigatorCommand.function1);
        c.setCommandTime(0.5f, msNavigatorCommand.function2);
        c.setCommandTime(0.6f, msNavigatorCommand.function3);
        c.setCommandTime(0.7f, msNavigatorCommand.left);
        c.setCommandTime(0.8f, msNavigatorCommand.rigth);
        c.setCommandTime(0.9f, msNavigatorCommand.up);
        // Function buttons 0 to 3 each get a skin texture and a colour.
        c.setFunctionButton(syvelin.Unity.Gui.System.skin.evePresetTexture, UnityEngine.Color.red, msNavigatorCommand.function0);
        c.setFunctionButton(syvelin.Unity.Gui.System.skin.eveRemoteTexture, UnityEngine.Color.green, msNavigatorCommand.function1);
        c.setFunctionButton(syvelin.Unity.Gui.System.skin.eveNumericPadTexture, UnityEngine.Color.blue, msNavigatorCommand.function2);
        c.setFunctionButton(syvelin.Unity.Gui.System.skin.eveChronothermostatTexture, UnityEngine.Color.cyan, msNavigatorCommand.function3);
        c.Update();
        c.item.name = "remoteControl";
        return c;
    }
    /// <summary>
    /// Builds a full-screen, centred remote control from caller data. Each index i across the
    /// parallel arrays and lists describes one source.
    /// </summary>
    public static syvelinIGui3dEveRemoteControlProController create_remoteControl(
                                                string[] sourceName,
                                                Texture2D[] sourceIcon,
                                                Color32[] sourceIconColor,
                                                List<string[]> optionsName,
                                                List<Texture2D[]> optionIcon,
                                                List<Color32[]> optionIconColor,
                                                bool numericPad)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRemoteControlPro r = o.AddComponent<syvelinGui3dEveRemoteControlPro>();
        syvelinIGui3dEveRemoteControlProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, syvelin.Unity.Gui.System.mainCamera.worldViewDelta.y, 0f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        // The loop runs over sourceName.Length. Each other array or list must have at least that
        // many entries, or indexing throws, and a null sourceName throws before any source is
        // added.
        for (int i = 0; i < sourceName.Length; i++)
        {
            // The same numericPad flag is passed for every source.
            c.SetUpListChildren(sourceName[i], sourceIcon[i], sourceIconColor[i], optionsName[i], optionIcon[i], optionIconColor[i], numericPad);

        }
        c.Update();
        c.item.name = "remoteControl";
        return c;
    }

    /// <summary>
    /// Builds a full-screen, centred remote navigator named "remoteNavigator".
    /// </summary>
    public static syvelinIGui3dEveRemoteNavigatorProController create_remoteNavigator()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRemoteNavigatorPro r = o.AddComponent<syvelinGui3dEveRemoteNavigatorPro>();
        syvelinIGui3dEveRemoteNavigatorProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, syvelin.Unity.Gui.System.mainCamera.worldViewDelta.y, 0f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.name = "remoteNavigator";
        c.Update();
        return c;
    }




    /// <summary>
    /// Builds an info row that spans the whole view width and is one row tall. It is not aligned,
    /// unlike the other info rows.
    /// </summary>
    public static syvelinIGui3dEveRowInfoProController create_rowInfo(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowInfoPro r = o.AddComponent<syvelinGui3dEveRowInfoPro>();
        syvelinIGui3dEveRowInfoProController c = r.syvelinController;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.name = name;
        c.Update();
        return c;
    }
    /// <summary>
    /// Builds an IP camera view that is w wide and five rows tall. For example, a view width of 4
    /// and a row height of 0.4 give 3.6 by 2.0.
    /// </summary>
    public static syvelinIGui3dEveIPCameraProController create_IPCamera(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveIPCameraPro r = o.AddComponent<syvelinGui3dEveIPCameraPro>();
        syvelinIGui3dEveIPCameraProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        // The width is w alone, without the h/4 that the standard rows add.
        c.item.size = new Vector3(w, msUtility.CalculateHeightRow(0) * 5f, 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.name = name;
        c.Update();
        return c;
    }

    /// <summary>
    /// Standard row sizing, with the feedback bar hidden. The popup builder above resizes these
    /// rows again to its own width.
    /// </summary>
    public static syvelinIGui3dEveRowLockProController create_rowLock(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRowLockPro r = o.AddComponent<syvelinGui3dEveRowLockPro>();
        syvelinIGui3dEveRowLockProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Standard row sizing and text. It leaves the feedback bar alone and sets no name.
    /// </summary>
    public static syvelinIGui3dEveRemoteControlButtonProController create_remoteControlButton()
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRemoteControlButtonPro r = o.AddComponent<syvelinGui3dEveRemoteControlButtonPro>();
        syvelinIGui3dEveRemoteControlButtonProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.Update();
        return c;
    }



    /// <summary>
    /// Standard row width and text settings, but the row is two row heights tall. For example, h of
    /// 0.4 gives 0.8.
    /// </summary>
    public static syvelinIGui3dEveRGBRowProController create_RGBRow(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRGBRowPro r = o.AddComponent<syvelinGui3dEveRGBRowPro>();
        syvelinIGui3dEveRGBRowProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0) * 2f, 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.isFeedbackBarVisible = false;
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Standard row sizing and text. The feedback bar is left at the component's default.
    /// </summary>
    public static syvelinIGui3dEveChronothermostatRowProController create_ChronotermostatRow(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveChronothermostatRowPro r = o.AddComponent<syvelinGui3dEveChronothermostatRowPro>();
        syvelinIGui3dEveChronothermostatRowProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.Update();
        c.item.name = name;
        return c;
    }

    /// <summary>
    /// Builds a row that, when clicked, hides itself and opens a popup holding a randomly filled
    /// remote control.
    /// </summary>
    public static syvelinIGui3dEveRemoteControlRowProController create_remoteControlRow(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRemoteControlRowPro r = o.AddComponent<syvelinGui3dEveRemoteControlRowPro>();
        syvelinIGui3dEveRemoteControlRowProController c = r.syvelinController;
        float w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        c.item.size = new Vector3((w + (msUtility.CalculateHeightRow(0) / 4)), msUtility.CalculateHeightRow(0), 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.text.offset = new Vector3(msUtility.CalculateHeightRow(0) * 0.25f, 0);
        c.Update();
        c.item.name = name;
        // The handler is assigned with =, not +=, so it replaces any handler already on the row.
        c.onRemoteControlPopUpClick = new syvelinGui3dEveRemoteControlRowProEvent(sender =>
                                                                              {
                                                                                  // The row is deactivated before the popup opens, and
                                                                                  // only the popup's close event turns it back on.
                                                                                  c.item.isActive = false;
                                                                                  syvelinIGui3dEvePopUpProController popup = create_popUp();
                                                                                  popup.onClosePopUp += (senders) =>
                                                                                  {
                                                                                      c.item.isActive = true;
                                                                                  };
                                                                                  // The handler calls create_remoteControlTest, so
                                                                                  // each click builds a new remote control with new
                                                                                  // random sources.
                                                                                  syvelinIGui3dEveRemoteControlProController remoteControl = create_remoteControlTest();
                                                                                  popup.oneItem = true;
                                                                                  // The remote control takes the size of the popup's
                                                                                  // list item, and oneItem is true, so it fills the
                                                                                  // popup as its only entry.
                                                                                  remoteControl.item.size = popup.list.item.size;
                                                                                  popup.list.AddItem(remoteControl);
                                                                                  // The popup is updated after the item is added, so
                                                                                  // its layout includes the remote control.
                                                                                  popup.Update();
                                                                              });

        return c;
    }

    /// <summary>
    /// Builds an icon control that spans the view width and is 1.8 rows tall, with no parent and a
    /// transparent background. It copies every icon argument into one IconTexture.
    /// </summary>
    public static syvelinIGui3dEveIconProController create_Icon(string name,
                                                             Texture2D icon,
                                                             Vector2 iconTextureSize,
                                                             Vector2 iconTextureOffset,
                                                             Color iconColor,
                                                             Texture2D iconSelected,
                                                             Vector2 iconSelectedTextureSize,
                                                             Vector2 iconSelectedTextureOffset,
                                                             Color iconColorSelected,
                                                             int iconID)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveIconPro r = o.AddComponent<syvelinGui3dEveIconPro>();
        syvelinIGui3dEveIconProController c = r.syvelinController;
        // The parent is cleared, so the icon sits at the scene root.
        c.item.transform.parent = null;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0) * 1.8f, 0f);
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        // The mesh texture is cleared and its colour made fully transparent, so only the icon
        // images show.
        c.item.mesh.texture = null;
        c.item.mesh.color = new Color32(0, 0, 0, 0);
        // A new IconTexture is filled with the normal and selected images, each with its own size,
        // offset and colour, and is then handed to the controller.
        IconTexture icons = new IconTexture();
        icons.icon = icon;
        icons.iconTextureSize = iconTextureSize;
        icons.iconTextureOffset = iconTextureOffset;
        icons.iconColor = iconColor;
        icons.iconSelected = iconSelected;
        icons.iconSelectedTextureOffset = iconSelectedTextureOffset;
        icons.iconSelectedTextureSize = iconSelectedTextureSize;
        icons.iconColorSelected = iconColorSelected;
        c.icons = icons;
        c.iconID = iconID;

        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Builds a colour picker that spans the view width, is two units tall and is centred on
    /// screen. It has nine preset colours and a starting colour.
    /// </summary>
    public static syvelinIGui3dEveRGBProController create_color(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        syvelinGui3dEveRGBPro r = o.AddComponent<syvelinGui3dEveRGBPro>();
        syvelinIGui3dEveRGBProController c = r.syvelinController;
        c.item.transform.parent = null;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        c.item.mesh.texture = null;
        c.item.mesh.color = new Color32(0, 0, 0, 0);
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 2f, 0f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);




        // Presets fill slots 0 to 8 in hue order, then black, gray and white.
        c.SetPresetColor(0, Color.red);
        c.SetPresetColor(1, Color.yellow);
        c.SetPresetColor(2, Color.green);
        c.SetPresetColor(3, Color.cyan);
        c.SetPresetColor(4, Color.blue);
        c.SetPresetColor(5, Color.magenta);
        c.SetPresetColor(6, Color.black);
        c.SetPresetColor(7, Color.gray);
        c.SetPresetColor(8, Color.white);
        // The starting colour, gray, is the same as preset slot 7.
        c.SetColor(Color.gray);
        c.Update();
        c.item.name = name;
        return c;
    }
    /// <summary>
    /// Builds an icon control with only a name, centred on screen, leaving size and images at the
    /// component's defaults.
    /// </summary>
    public static syvelinIGui3dEveIconProController create_Icon(string name)
    {
        var o = syvelin.Unity.Gui.System.CreateObject();
        // The GameObject is named "icon" before the component is added. The caller's name is
        // assigned later through item.name.
        o.name = "icon";
        syvelinGui3dEveIconPro r = o.AddComponent<syvelinGui3dEveIconPro>();
        syvelinIGui3dEveIconProController c = r.syvelinController;
        c.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.Update();
        c.item.name = name;
        return c;
    }





    /// <summary>
    /// Creates a resize handle 0.1 by 0.1 units, attaches it to the given control and returns the
    /// handle's controller.
    /// </summary>
    public static syvelinIGui3dResizeProController attactToResize(syvelinIGui3dBaseController obj)
    {
        var r = syvelin.Unity.Gui.System.CreateResize();
        r.item.size = new Vector3(0.1f, 0.1f);
        // AttachTo runs before Update, so the first update already knows which control the handle
        // belongs to.
        r.AttachTo(obj);
        r.Update();
        return r;
    }

    /// <summary>
    /// Builds a centred numeric pad 1 by 1 unit that logs the last number whenever one is entered.
    /// </summary>
    private void create_numeric_pad()
    {
        syvelinIGui3dNumericPadProController c = syvelin.Unity.Gui.System.CreateNumbericPad();
        c.onNumberCallback += (sender) =>
        {
            syvelin.Console.WriteLine(sender.lastNumber);
        };
        c.item.size = new Vector3(1f, 1f, 0f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.Update();
    }

    /// <summary>
    /// Builds a centred days selector, 1 by 0.2 units, in toggle mode with at least one day always
    /// selected. It logs the mask on every change.
    /// </summary>
    private void create_days()
    {
        syvelinIGui3dDaysProController c = syvelin.Unity.Gui.System.CreateDays();
        c.onChangeCallback += (sender) =>
        {
            syvelin.Console.WriteLine("Mask " + sender.maskDays);
        };
        c.toggle = true;
        c.alwaysOneSelected = true;
        // The starting selection is given as a bit mask, set after toggle and alwaysOneSelected
        // and before Update.
        c.maskDays = 74;
        c.item.size = new Vector3(1f, 0.2f, 0f);
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.Update();
    }
    /// <summary>
    /// Builds a rotating tab control with three tabs. Two buttons act as the visible items, and the
    /// tab's interaction callbacks move, rotate, fade and relabel them.
    /// </summary>
    private void create_tab()
    {
        syvelinIGui3dTabProController c = syvelin.Unity.Gui.System.CreateTab();

        // The mode is set first, before size, tabs and callbacks.
        c.mode = syvelinGui3dTabProController.EMode.Rotate;
        c.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 0.50f, 0f);
        c.item.mesh.color = Color.blue;
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        // The tabs are labelled "0", "1" and "2".
        for (int i = 0; i < 3; i++)
        {
            c.AddTab(i.ToString());
        }


        // Only two buttons exist whatever the tab count. They are reused as the tab moves, taking
        // whichever tab indices the callbacks report.
        syvelinIGui3dButtonProController item1 = syvelin.Unity.Gui.System.CreateButton();

        item1.item.transform.position = c.item.transform.position;
        // Each button starts at the tab's position and is then moved 0.005 along its own z axis,
        // so it does not sit in the same plane as the tab. It is sized to the tab's visibleSize.
        item1.item.transform.Translate(0f, 0f, -0.005f);
        item1.item.size = c.visibleSize;

        syvelinIGui3dButtonProController item2 = syvelin.Unity.Gui.System.CreateButton();

        item2.item.transform.position = c.item.transform.position;
        item2.item.transform.Translate(0f, 0f, -0.005f);
        item2.item.size = c.visibleSize;

        // The buttons are parented to the tab only after they are placed, so they keep their world
        // positions and then move with the tab.
        item1.item.transform.parent = c.item.transform;
        item2.item.transform.parent = c.item.transform;

        // A tab change is only logged, with the current tab ID.
        c.onChangedCallback += (sender) =>
        {
            syvelin.Console.WriteLine("Current Tab: " + sender.currentID);
        };
        // Each interaction callback gets parallel arrays. indices[k] is the tab shown by button k,
        // or -1 for none, which hides the button. deltas[k] becomes its transparency, positions[k]
        // its x coordinate and rotations[k] its rotation.
        c.onInteractStartCallback += (sender, indices, deltas, positions, rotations) =>
        {
            item1.item.name = item1.label = "C " + indices[0];
            // A button is active only while its index is not -1.
            item1.item.isActive = indices[0] == -1 ? false : true;
            item1.item.transparency = deltas[0];

            item2.item.name = item2.label = "C " + indices[1];
            item2.item.isActive = indices[1] == -1 ? false : true;
            item2.item.transparency = deltas[1];

            var newPosition = item1.item.transform.position;
            newPosition.x = positions[0];
            // A duration of 0 moves and rotates the button at once, so it follows the drag without
            // delay.
            item1.item.TranslateInTime(newPosition, 0f);
            item1.item.RotateInTime(rotations[0], 0f);

            newPosition = item1.item.transform.position;
            newPosition.x = positions[1];
            item2.item.TranslateInTime(newPosition, 0f);
            item2.item.RotateInTime(rotations[1], 0f);
        };
        // While dragging, the same update runs with no animation.
        c.onInteractCallback += (sender, indices, deltas, positions, rotations) =>
        {
            item1.item.name = item1.label = "C " + indices[0];
            item1.item.isActive = indices[0] == -1 ? false : true;
            item1.item.transparency = deltas[0];

            item2.item.name = item2.label = "C " + indices[1];
            item2.item.isActive = indices[1] == -1 ? false : true;
            item2.item.transparency = deltas[1];

            var newPosition = item1.item.transform.position;
            newPosition.x = positions[0];
            item1.item.TranslateInTime(newPosition, 0f);
            item1.item.RotateInTime(rotations[0], 0f);

            newPosition = item2.item.transform.position;
            newPosition.x = positions[1];
            item2.item.TranslateInTime(newPosition, 0f);
            item2.item.RotateInTime(rotations[1], 0f);
        };
        // When the interaction ends, active buttons glide to their final place and rotation over
        // 0.5 units of time, while inactive ones are placed directly.
        c.onInteractEndCallback += (sender, indices, deltas, positions, rotations) =>
        {
            item1.item.name = item1.label = "C " + indices[0];
            item1.item.isActive = indices[0] == -1 ? false : true;
            item1.item.transparency = deltas[0];

            item2.item.name = item2.label = "C " + indices[1];
            item2.item.isActive = indices[1] == -1 ? false : true;
            item2.item.transparency = deltas[1];

            var newPosition = item1.item.transform.position;
            // The button is checked after isActive has been updated above, so a button just hidden
            // by index -1 takes the direct branch.
            if (item1.item.isActive)
            {
                newPosition.x = positions[0];
                item1.item.TranslateInTime(newPosition, 0.5f);
                item1.item.RotateInTime(rotations[0], 0.5f);
            }
            else
            {
                newPosition.x = positions[0];
                // A hidden button is moved by setting its transform directly, with no timed move.
                item1.item.transform.position = newPosition;
                item1.item.transform.rotation = rotations[0];
            }

            newPosition = item2.item.transform.position;
            if (item2.item.isActive)
            {
                newPosition.x = positions[1];
                item2.item.TranslateInTime(newPosition, 0.5f);
                item2.item.RotateInTime(rotations[1], 0.5f);
            }
            else
            {
                newPosition.x = positions[1];
                item2.item.transform.position = newPosition;
                item2.item.transform.rotation = rotations[1];
            }
        };
        // The current tab is set only after every callback is attached, so the change can reach
        // them. It is set before Update.
        c.currentID = 3;
        c.Update();
        // The tab is aligned a second time after Update, and then Show(true) makes it visible.
        c.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        c.item.Show(true);
    }
}
