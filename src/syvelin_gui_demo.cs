/*
 * Builds a Unity demo of the syvelin 3D GUI controls, one factory method per control type. Awake
 * points the settings store at a file in the user data directory, creates it, starts the GUI
 * system with this component as host, shows the login screen as the root control and attaches a
 * resize handle to it; OnDestroy shuts the GUI system down. Each create_ method follows the same
 * sequence: get a controller from syvelin.Unity.Gui.System, attach handlers, set size and options,
 * align it to the screen, call Update, often Show, and return it. Several methods connect two
 * controllers through captured variables, such as an event editor with its summary, a timer with
 * its editor, or a button with a popup drop down.
 */
using System;
using UnityEngine;

using syvelin.Unity;

public class syvelin_gui_demo : MonoBehaviour
{
    // Use this for initialization
    private void Awake()
    {
        // An exception from any setup step is written to the syvelin console instead of leaving
        // Awake, so the steps after the failing one are skipped and the scene runs without them.
        try
        {
            //  Set local db
            syvelin.Storage.Data.Setting.pathDb = syvelin.Globals.DirectoryUserData + syvelin.Globals.DirectorySeparatorChar + "setting.eden";
            // Create runs once per Awake, after the path above is set.
            syvelin.Storage.Data.Setting.Create();

            //  Init GUI
            syvelin.Unity.Gui.System.Init(this, 60, false, syvelinEGui3dSkinPro.Eve);

            // Start our gui
            oBase = create_login();
            // The resize handle is attached only when a login controller came back.
            if (oBase != null)
            {
                // These are the same steps as create_resize, except the handle is attached to the
                // login screen instead of a new button. The two-argument Vector3 constructor
                // leaves z at 0, so the handle is 0.1 by 0.1 and flat.
                syvelinIGui3dResizeProController resize = syvelin.Unity.Gui.System.CreateResize();
                resize.item.size = new Vector3(0.1f, 0.1f);
                resize.AttachTo(oBase);
                // Update runs after AttachTo, so the handle is laid out against the control it now
                // belongs to.
                resize.Update();
            }
        }
        catch (Exception e)
        {
            // The exception is logged and swallowed, so Unity does not report it as an error from
            // Awake.
            syvelin.Console.WriteLine(e);
        }
    }

    /// <summary>
    /// Terminate the GUI system.
    /// </summary>
    private void OnDestroy()
    {
        // Shutdown errors are logged the same way as in Awake, so a failing Term does not throw
        // out of OnDestroy.
        try
        {
            // Term is paired with the Init call in Awake, so the GUI system lives as long as this
            // component does.
            syvelin.Unity.Gui.System.Term();
        }
        catch (Exception e)
        {
            syvelin.Console.WriteLine(e);

        }
    }

    #region Animation Clip

    /// <summary>
    /// Root controller of the demo. In this class it is assigned only in Awake, from create_login.
    /// </summary>
    syvelinIGui3dBaseController oBase;

    /// <summary>
    /// Create an animation demo.
    /// </summary>
    /// <returns>The animation demo.</returns>
    syvelinIAnimationClip animation_demo()
    {
        // Builds a button and moves it with a two-unit animation clip. The clip is returned so the
        // caller can control it after it has started.
        syvelinIGui3dButtonProController oButton = syvelin.Unity.Gui.System.CreateButton();

        // The handler is assigned with = rather than +=, so it replaces any handler already stored
        // in the field. Its empty body means state changes run no code here.
        oButton.onGfxStateCallback = delegate(
                syvelinIGui3dButtonProController sender,
            syvelinGui3dButtonProController.EGfxState eState)
        {
            
        };

        // The button's mesh uses the skin's color map texture with a white mesh color.
        oButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.colorMapTexture;
        oButton.item.mesh.color = Color.white;

        // The clip is a component added to the button's own GameObject, so it exists for as long
        // as that object does.
        syvelinAnimationClipEmpty newComponent = oButton.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();

        // The clip's duration, easing and callbacks are configured through the controller obtained
        // from the component.
        syvelinIAnimationClip clip = newComponent.syvelinAnimationClip;
        clip.duration = 2;
        // OutExpo easing shapes how easeDelta grows over the clip's duration before it reaches the
        // callbacks.
        clip.easeType = syvelinAnimatorEase.EType.OutExpo;
        // The start, update and end handlers all do the same thing. Each maps easeDelta onto x
        // between -1 and 1 and forces y and z to 0. Mathf.Lerp clamps its third argument to 0..1,
        // so x never leaves that range. For example, an easeDelta of 0.5 gives x = 0 and an
        // easeDelta of 1 gives x = 1.
        clip.onStartCallback += delegate(syvelinIAnimationClip sender, float easeDelta)
        {
            oButton.item.transform.position = new Vector3(Mathf.Lerp(-1, 1, easeDelta), 0, 0);
        };
        clip.onUpdateCallback += delegate(syvelinIAnimationClip sender, float easeDelta)
        {
            oButton.item.transform.position = new Vector3(Mathf.Lerp(-1, 1, easeDelta), 0, 0);
        };
        clip.onEndCallback += delegate(syvelinIAnimationClip sender, float easeDelta)
        {
            oButton.item.transform.position = new Vector3(Mathf.Lerp(-1, 1, easeDelta), 0, 0);
        };

        // The button is centered and updated before the clip starts. Once the callbacks run, they
        // overwrite this centered position with the animated one.
        oButton.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oButton.Update();

        // Start is called only after all three callbacks are attached, so the first frame of the
        // clip already runs the start handler.
        clip.Start();

        return clip;
    }
    #endregion
    #region My Item

    /// <summary>
    /// Create a custom item.
    /// </summary>
    /// <returns>The custom item.</returns>
    IMyItemController create_myitem()
    {
        // Unlike the other controls, this item is built from a bare GameObject with a MyItem
        // component added by hand. Its controller is then read from the component.
        GameObject oObject = syvelin.Unity.Gui.System.CreateObject();
        MyItem oMyItem = oObject.AddComponent<MyItem>();
        IMyItemController oItem = oMyItem.syvelinController;
        oItem.label = "Eve Row";
        // The row can be dragged and is 1.5 by 0.15 units.
        oItem.item.isDraggable = true;
        oItem.item.size = new Vector3(1.5f, 0.15f, 0);
        // The item is placed on the GUI system's main layer ID, the same layer value the system
        // exposes as mainLayerID.
        oItem.item.layer = syvelin.Unity.Gui.System.mainLayerID;
        oItem.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        // Only the mesh is updated here, not the controller as a whole as the other factories do.
        oItem.item.mesh.Update();
        return oItem;
    }
    #endregion
    #region Button

    /// <summary>
    /// Create a button.
    /// </summary>
    /// <returns>The button.</returns>
    syvelinIGui3dButtonProController create_button()
    {
        // Builds a toggle button that logs each input event and recolors itself by visual state.
        syvelinIGui3dButtonProController oButton = syvelin.Unity.Gui.System.CreateButton();

        // Each input handler below only writes a fixed message. The selection and disable handlers
        // also write the sender's current flag value.
        oButton.onDownCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Down!");
        };

        oButton.onLongDownCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Long Down!");
        };

        oButton.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Clicked!");
        };

        oButton.onLostClickCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Lost Click!");
        };

        oButton.onUpCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Up!");
        };

        oButton.onSelectCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Selection " + sender.selected);
        };

        oButton.onDisableCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            syvelin.Console.WriteLine("Disable " + sender.disable);
        };

        // Maps the button's visual state to colors. Unity's Color * float scales all four
        // channels, alpha included, so Color.green * 0.8f is (0, 0.8, 0, 0.8) and Color.blue *
        // 0.5f is (0, 0, 0.5, 0.5). The Selected and NotSelected branches also set the text color
        // and call text.Update. LongDown changes only the mesh color. Any state not listed leaves
        // the colors as they were.
        oButton.onGfxStateCallback += delegate(
                syvelinIGui3dButtonProController sender,
            syvelinGui3dButtonProController.EGfxState eState)
        {
            switch (eState)
            {
                case syvelinGui3dButtonProController.EGfxState.Selected:
                    sender.item.mesh.color = Color.green * 0.8f;
                    sender.text.color = Color.black;
                    sender.text.Update();
                    break;

                case syvelinGui3dButtonProController.EGfxState.LongDown:
                    sender.item.mesh.color = Color.red;
                    break;

                case syvelinGui3dButtonProController.EGfxState.NotSelected:
                    sender.item.mesh.color = Color.blue * 0.5f;
                    sender.text.color = Color.white;
                    sender.text.Update();
                    break;

                case syvelinGui3dButtonProController.EGfxState.Disable:
                    sender.item.mesh.color = Color.gray;
                    sender.text.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
                    break;
            }
        };

        // All flags are assigned before the single Update call at the end. The button starts as a
        // selected toggle with long press enabled.
        oButton.label = "My Button";
        oButton.toggle = true;
        oButton.selected = true;
        oButton.disable = false;
        oButton.longDown = true;
        // The button is 1 unit wide and 0.25 high.
        oButton.item.size = new Vector3(1, 0.25f, 0);
        oButton.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oButton.Update();
        return oButton;
    }

    /// <summary>
    /// Create a button matrix.
    /// </summary>
    /// <returns>The button matrix.</returns>
    syvelinIGui3dButtonMatrixProController create_button_matrix()
    {
        // The matrix is created from the two counts 6 and 2. The loop then runs over the matrix's
        // own count instead of a fixed number, so it labels every button the matrix reports.
        syvelinIGui3dButtonMatrixProController oMatrix = syvelin.Unity.Gui.System.CreateButtonMatrix();
        oMatrix.CreateMatrix(6, 2);
        for (int i = 0; i < oMatrix.count; ++i)
        {
            syvelinIGui3dButtonProController button = oMatrix.GetButton(i);
            // The "D2" format pads to two digits: index 0 is labelled "01" and index 9 is labelled
            // "10".
            button.label = (i + 1).ToString("D2");
            // This is the same state-to-color handler as in create_button. It reads only its
            // sender, never the loop variable, so one handler body serves every button correctly.
            button.onGfxStateCallback += delegate(
                syvelinIGui3dButtonProController sender,
                syvelinGui3dButtonProController.EGfxState eState)
            {
                switch (eState)
                {
                    case syvelinGui3dButtonProController.EGfxState.Selected:
                        sender.item.mesh.color = Color.green * 0.8f;
                        sender.text.color = Color.black;
                        sender.text.Update();
                        break;

                    case syvelinGui3dButtonProController.EGfxState.LongDown:
                        sender.item.mesh.color = Color.red;
                        break;

                    case syvelinGui3dButtonProController.EGfxState.NotSelected:
                        sender.item.mesh.color = Color.blue * 0.5f;
                        sender.text.color = Color.white;
                        sender.text.Update();
                        break;

                    case syvelinGui3dButtonProController.EGfxState.Disable:
                        sender.item.mesh.color = Color.gray;
                        sender.text.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
                        break;
                }
            };
       }
        // The matrix is updated before it is aligned and shown, which differs from the other
        // factories that align first.
        oMatrix.Update();
        oMatrix.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oMatrix.item.Show(true, true);
        return oMatrix;
    }
    #endregion
    #region Loader

    /// <summary>
    /// Create a loader.
    /// </summary>
    /// <returns>The loader.</returns>
    syvelinIGui3dLoaderProController create_loader()
    {
        // Builds a spinning loader that turns into a warning when its timeout passes.
        syvelinIGui3dLoaderProController oLoader = syvelin.Unity.Gui.System.CreateLoader();
        // When the timeout fires, the loader switches to the skin's warning color and shows
        // "Timeout!".
        oLoader.onTimeoutCallback += delegate(syvelinIGui3dLoaderProController sender)
        {
            sender.color = syvelin.Unity.Gui.System.skin.warningColor;
            sender.message = "Timeout!";
        };
        // speed is set to 360.0f before the first Update.
        oLoader.speed = 360.0f;
        oLoader.item.size = new Vector3(0.5f, 0.5f, 0.0f);
        oLoader.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oLoader.Update();
        oLoader.item.Show(true, true);
        // The timeout is set as the last step, after the loader has been laid out and shown.
        oLoader.SetTimeout(5.0f);
        return oLoader;
    }
    #endregion
    #region Window & Title Bar

    /// <summary>
    /// Create a title bar.
    /// </summary>
    /// <returns>The title bar.</returns>
    syvelinIGui3dTitleBarProController create_title_bar()
    {
        // Builds a title bar 1 unit wide and 0.2 high with a fixed label, centered on screen.
        syvelinIGui3dTitleBarProController oTitleBar = syvelin.Unity.Gui.System.CreateTitleBar();
        oTitleBar.label = "My Title Bar";
        oTitleBar.item.size = new Vector3(1, 0.2f, 0);
        oTitleBar.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oTitleBar.Update();
        return oTitleBar;
    }

    /// <summary>
    /// Create a window.
    /// </summary>
    /// <returns>The window.</returns>
    syvelinIGui3dWindowProController create_window()
    {
        // Builds a draggable window, 1 by 1.5 units, that passes selection notices from its
        // children to its own selection callbacks.
        syvelinIGui3dWindowProController oWindow = syvelin.Unity.Gui.System.CreateWindow();
        oWindow.item.size = new Vector3(1, 1.5f, 0);
        oWindow.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oWindow.item.isDraggable = true;
        // Each notice raised by a child is handed to selectionCallbacks.Parse together with the
        // window's GameObject, so the handlers registered on the window run for clicks inside it.
        oWindow.item.selectable.onChildrenNotify += delegate(syvelinSelectionManager.SelectionData oData)
        {
            oWindow.item.selectionCallbacks.Parse(oData, oWindow.item.gameObject);
        };
        // The window is aligned again after the handler is attached, then updated and shown.
        oWindow.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oWindow.Update();
        oWindow.item.Show(true, true);
        return oWindow;
    }
    #endregion
    #region Year Calendar

    /// <summary>
    /// Create a year calendar.
    /// </summary>
    /// <returns>The year calendar.</returns>
    syvelinIGui3dYearCalendarProController create_year_calendar()
    {
        // Builds a calendar with three preselected days that hides itself once a day is chosen.
        syvelinIGui3dYearCalendarProController oYearCalendar = syvelin.Unity.Gui.System.CreateYearCalendar();

        // The previous, next and month-change handlers only log. The month-change handler also
        // prints currentMonthYear.
        oYearCalendar.onPreviousCallback += delegate(syvelinIGui3dYearCalendarProController sender)
        {
            syvelin.Console.WriteLine("Prev Month");
        };

        oYearCalendar.onNextCallback += delegate(syvelinIGui3dYearCalendarProController sender)
        {
            syvelin.Console.WriteLine("Next Month");
        };

        oYearCalendar.onChangeMonthCallback += delegate(syvelinIGui3dYearCalendarProController sender)
        {
            syvelin.Console.WriteLine("Month Changed " + sender.currentMonthYear);
        };

        // The handler writes the single selectedDate and then every date from GetSelectedDays. It
        // then hides the calendar through sender.
        oYearCalendar.onDaySelectedCallback += delegate(syvelinIGui3dYearCalendarProController sender, syvelinIGui3dButtonProController button)
        {
            syvelin.Console.WriteLine("Selected Day " + sender.selectedDate);
            foreach(System.DateTime date in sender.GetSelectedDays())
            {
                syvelin.Console.WriteLine(date);
            }
            sender.item.Show(false, true);
        };

        // The three dates fall in the same month. SelectMonthYear shows the month of the first
        // date, then SelectDays marks all three within it.
        DateTime[] oDays = {new DateTime(2015, 05, 5), new DateTime(2015, 05, 6), new DateTime(2015, 05, 14)};
        oYearCalendar.SelectMonthYear(oDays[0]);
        oYearCalendar.SelectDays(oDays);
        // min and max bound the calendar to one whole year, the same year as the preselected days.
        oYearCalendar.min = new DateTime(2015, 01, 1);
        oYearCalendar.max = new DateTime(2015, 12, 31);
        // The calendar spans the camera's full visible width and is 2 units high.
        oYearCalendar.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 2, 0);
        oYearCalendar.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oYearCalendar.Update();
        oYearCalendar.item.Show(true, true);
        return oYearCalendar;
    }
    #endregion
    #region Numeric Pad

    /// <summary>
    /// Create a numeric pad.
    /// </summary>
    /// <returns>The numeric pad.</returns>
    syvelinIGui3dNumericPadProController create_numeric_pad()
    {
        // Builds a 1 by 1 numeric pad that logs lastNumber each time a number is entered.
        syvelinIGui3dNumericPadProController oPad = syvelin.Unity.Gui.System.CreateNumbericPad();
        oPad.onNumberCallback += delegate(syvelinIGui3dNumericPadProController sender)
        {
            syvelin.Console.WriteLine(sender.lastNumber);
        };
        oPad.item.size = new Vector3(1, 1, 0);
        oPad.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oPad.Update();
        return oPad;
    }
    #endregion
    #region Days

    /// <summary>
    /// Create the day query.
    /// </summary>
    /// <returns>The days query.</returns>
    syvelinIGui3dDaysProController create_days()
    {
        // Builds a day-of-week selector that logs its bit mask on every change.
        syvelinIGui3dDaysProController oDays = syvelin.Unity.Gui.System.CreateDays();
        oDays.onChangeCallback += delegate(syvelinIGui3dDaysProController sender)
        {
            syvelin.Console.WriteLine("Mask " + sender.maskDays);
        };
        oDays.toggle = true;
        // toggle and alwaysOneSelected are both set before the initial mask is applied.
        oDays.alwaysOneSelected = true;
        // The starting mask combines three day flags with bitwise OR, so exactly those three days
        // start selected.
        oDays.maskDays = syvelinGui3dDaysProController.MASK_TUSDAYS |
                         syvelinGui3dDaysProController.MASK_THURSDAYS |
                         syvelinGui3dDaysProController.MASK_SUNDAYS;
        oDays.item.size = new Vector3(1, 0.2f, 0);
        oDays.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oDays.Update();
        return oDays;
    }
    #endregion
    #region Tabs

    /// <summary>
    /// Create a tab.
    /// </summary>
    /// <returns>The tab.</returns>
    syvelinIGui3dTabProController create_tab()
    {
        // Builds a seven-tab strip in Rotate mode, with two buttons that follow the tab
        // interaction to show the neighbouring tabs. The visible tab starts at ID 3.
        syvelinIGui3dTabProController oTab = syvelin.Unity.Gui.System.CreateTab();
        oTab.mode = syvelinGui3dTabProController.EMode.Rotate;
        // The strip spans the camera's full visible width and is 0.5 high.
        oTab.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 0.5f, 0);
        oTab.item.mesh.color = Color.blue;
        oTab.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        // The tabs are labelled "0" to "6" from the loop counter.
        for (int i = 0; i < 7; ++i)
        {
            oTab.AddTab(i.ToString());
        }

        //  Add Demo Item.
        syvelinIGui3dButtonProController oItem1 = syvelin.Unity.Gui.System.CreateButton();
        // Each demo button starts at the tab strip's position and is moved 0.005 along its own
        // negative z, since Translate with three floats works in local space by default. It is
        // sized to the tab's visibleSize.
        oItem1.item.transform.position = oTab.item.transform.position;
        oItem1.item.transform.Translate(0, 0, -0.005f);
        oItem1.item.size = oTab.visibleSize;

        syvelinIGui3dButtonProController oItem2 = syvelin.Unity.Gui.System.CreateButton();
        oItem2.item.transform.position = oTab.item.transform.position;
        oItem2.item.transform.Translate(0, 0, -0.005f);
        oItem2.item.size = oTab.visibleSize;

        //  Add demo item to tab.
        oItem1.item.transform.parent = oTab.item.transform;
        // Assigning transform.parent keeps the world position in Unity, so the buttons stay where
        // they were placed and then move with the tab strip.
        oItem2.item.transform.parent = oTab.item.transform;

        oTab.onChangedCallback += delegate(syvelinIGui3dTabProController sender)
        {
            syvelin.Console.WriteLine("Current Tab: " + sender.currentID);
        };
        // The two buttons stand for two tab slots. Entry 0 of each array drives oItem1 and entry 1
        // drives oItem2. An index of -1 deactivates the button. Otherwise its label and object
        // name become "C " plus the index, so index 2 gives "C 2". The delta becomes its
        // transparency.
        oTab.onInteractStartCallback += delegate(
            syvelinIGui3dTabProController sender, int[] indices, float[] deltas, float[] positions, Quaternion[] rotations)
        {
            {
                string t = "C " + indices[0];
                oItem1.label = t;
                oItem1.item.gameObject.name = t;
            }
            oItem1.item.isActive = !(indices[0] == -1);
            oItem1.item.transparency = deltas[0];

            {
                string t = "C " + indices[1];
                oItem2.label = t;
                oItem2.item.gameObject.name = t;
            }
            oItem2.item.isActive = !(indices[1] == -1);
            oItem2.item.transparency = deltas[1];

            // Only x is replaced from positions. y and z keep their current values, and a duration
            // of 0 applies the move and the rotation at once while the start gesture is in
            // progress.
            Vector3 position = oItem1.item.transform.position;
            position.x = positions[0];
            oItem1.item.TranslateInTime(position, 0);
            oItem1.item.RotateInTime(rotations[0], 0);

            position = oItem1.item.transform.position;
            position.x = positions[1];
            oItem2.item.TranslateInTime(position, 0);
            oItem2.item.RotateInTime(rotations[1], 0);
        };

        // This runs on every interaction step and repeats the start handler's mapping, so the
        // buttons track the drag frame by frame with zero-duration moves.
        oTab.onInteractCallback += delegate(
            syvelinIGui3dTabProController sender, int[] indices, float[] deltas, float[] positions, Quaternion[] rotations)
        {
            {
                string t = "C " + indices[0];
                oItem1.label = t;
                oItem1.item.gameObject.name = t;
            }
            oItem1.item.isActive = !(indices[0] == -1);
            oItem1.item.transparency = deltas[0];

            {
                string t = "C " + indices[1];
                oItem2.label = t;
                oItem2.item.gameObject.name = t;
            }
            oItem2.item.isActive = !(indices[1] == -1);
            oItem2.item.transparency = deltas[1];

            Vector3 position = oItem1.item.transform.position;
            position.x = positions[0];
            oItem1.item.TranslateInTime(position, 0);
            oItem1.item.RotateInTime(rotations[0], 0);

            position = oItem2.item.transform.position;
            position.x = positions[1];
            oItem2.item.TranslateInTime(position, 0);
            oItem2.item.RotateInTime(rotations[1], 0);
        };

        // At the end of an interaction, the same label, active and transparency mapping runs again
        // before the final placement below.
        oTab.onInteractEndCallback += delegate(
            syvelinIGui3dTabProController sender, int[] indices, float[] deltas, float[] positions, Quaternion[] rotations)
        {
            {
                string t = "C " + indices[0];
                oItem1.label = t;
                oItem1.item.gameObject.name = t;
            }
            oItem1.item.isActive = !(indices[0] == -1);
            oItem1.item.transparency = deltas[0];

            {
                string t = "C " + indices[1];
                oItem2.label = t;
                oItem2.item.gameObject.name = t;
            }
            oItem2.item.isActive = !(indices[1] == -1);
            oItem2.item.transparency = deltas[1];

            Vector3 position = oItem1.item.transform.position;
            // An active button glides to its final x and rotation over 0.5. An inactive one is set
            // directly through its transform, so it is already in place when it reappears.
            if (oItem1.item.isActive)
            {
                position.x = positions[0];
                oItem1.item.TranslateInTime(position, 0.5f);
                oItem1.item.RotateInTime(rotations[0], 0.5f);
            }
            else
            {
                position.x = positions[0];
                oItem1.item.transform.position = position;
                oItem1.item.transform.rotation = rotations[0];
            }

            position = oItem2.item.transform.position;
            if (oItem2.item.isActive)
            {
                position.x = positions[1];
                oItem2.item.TranslateInTime(position, 0.5f);
                oItem2.item.RotateInTime(rotations[1], 0.5f);
            }
            else
            {
                position.x = positions[1];
                oItem2.item.transform.position = position;
                oItem2.item.transform.rotation = rotations[1];
            }
        };

        // currentID is set after all tabs and handlers exist. The strip is then updated, aligned
        // again and shown.
        oTab.currentID = 3;
        oTab.Update();
        oTab.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oTab.item.Show(true, true);
        return oTab;
    }
    #endregion
    #region Event

    /// <summary>
    /// Create a event.
    /// </summary>
    /// <returns>The event.</returns>
    syvelinIGui3dEventProController create_event()
    {
        // Builds an event editor that prints its schedule as text when closed with back.
        syvelinIGui3dEventProController oEvent = syvelin.Unity.Gui.System.CreateEvent();
        oEvent.titleBar.label = "Special";
        // The editor starts with mask value 31 and the time 7:30.
        oEvent.maskDays = 31;
        oEvent.hours = 7;
        oEvent.minutes = 30;
        // The day string is built by testing each MASK_ flag with (mask & flag) == flag, from
        // Monday to Sunday. Each match adds a two-letter code and a space. The time is printed
        // with "D2", so 7 and 30 give "07:30". With no day bits set, the line reads "Every at
        // 07:30".
        oEvent.onBackCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Back and Save to previous window");

            int oldMask = sender.maskDays;
            string days = string.Empty;
            if ((oldMask & syvelinGui3dDaysProController.MASK_MONDAYS) == syvelinGui3dDaysProController.MASK_MONDAYS)
            {
                days = days + "MO ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_TUSDAYS) == syvelinGui3dDaysProController.MASK_TUSDAYS)
            {
                days = days + "TU ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_WEDNESDAYS) == syvelinGui3dDaysProController.MASK_WEDNESDAYS)
            {
                days = days + "WE ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_THURSDAYS) == syvelinGui3dDaysProController.MASK_THURSDAYS)
            {
                days = days + "TH ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_FRIDAYS) == syvelinGui3dDaysProController.MASK_FRIDAYS)
            {
                days = days + "FR ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SATURDAYS) == syvelinGui3dDaysProController.MASK_SATURDAYS)
            {
                days = days + "SA ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SUNDAYS) == syvelinGui3dDaysProController.MASK_SUNDAYS)
            {
                days = days + "SU ";
            }
            syvelin.Console.WriteLine("Every " + days + "at " + sender.hours.ToString("D2") + ":" + sender.minutes.ToString("D2"));
            // The editor is hidden through the captured oEvent, not through sender.
            oEvent.item.Show(false, true);
        };

        // Delete only logs and hides the editor. No stored data changes here.
        oEvent.onDeleteCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Delete this Event");
            oEvent.item.Show(false, true);
        };

        // The editor is 1 unit wide and 2 high.
        oEvent.item.size = new Vector3(1, 2, 0);
        oEvent.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oEvent.Update();
        return oEvent;
    }
    #endregion
    #region Line Border

    /// <summary>
    /// Create a line border.
    /// </summary>
    /// <returns>The line border.</returns>
    syvelinIGui3dLineBorderProController create_line_border()
    {
        // Builds a 1 by 0.25 line border with cornersMask set to 5, then centers, updates and
        // shows it.
        syvelinIGui3dLineBorderProController oLineBorder = syvelin.Unity.Gui.System.CreateLineBorder();
        oLineBorder.cornersMask = 5;
        oLineBorder.item.size = new Vector3(1, 0.25f, 0);
        oLineBorder.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oLineBorder.Update();
        oLineBorder.item.Show(true, true);
        return oLineBorder;
    }
    #endregion
    #region Event Summary

    /// <summary>
    /// Create a event summary.
    /// </summary>
    /// <returns>The event summary.</returns>
    syvelinIGui3dEventSummaryProController create_event_summary()
    {
        // Builds an event summary backed by a hidden event editor. Editing the summary's time
        // copies its values into the editor and shows it. Pressing back in the editor copies the
        // values into the summary and hides the editor. Delete hides both.
        syvelinIGui3dEventProController oEvent = syvelin.Unity.Gui.System.CreateEvent();
        syvelinIGui3dEventSummaryProController oEventSummary = syvelin.Unity.Gui.System.CreateEventSummary();
        oEvent.maskDays = 31;
        oEvent.hours = 7;
        oEvent.minutes = 30;

        // This handler formats the editor's values in the same way as create_event. It then also
        // writes hours, minutes and maskDays into the summary.
        oEvent.onBackCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Back and Save to previous window");

            int oldMask = sender.maskDays;
            string days = string.Empty;
            if ((oldMask & syvelinGui3dDaysProController.MASK_MONDAYS) == syvelinGui3dDaysProController.MASK_MONDAYS)
            {
                days = days + "MO ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_TUSDAYS) == syvelinGui3dDaysProController.MASK_TUSDAYS)
            {
                days = days + "TU ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_WEDNESDAYS) == syvelinGui3dDaysProController.MASK_WEDNESDAYS)
            {
                days = days + "WE ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_THURSDAYS) == syvelinGui3dDaysProController.MASK_THURSDAYS)
            {
                days = days + "TH ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_FRIDAYS) == syvelinGui3dDaysProController.MASK_FRIDAYS)
            {
                days = days + "FR ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SATURDAYS) == syvelinGui3dDaysProController.MASK_SATURDAYS)
            {
                days = days + "SA ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SUNDAYS) == syvelinGui3dDaysProController.MASK_SUNDAYS)
            {
                days = days + "SU ";
            }
            syvelin.Console.WriteLine("Every " + days + "at " + sender.hours.ToString("D2") + ":" + sender.minutes.ToString("D2"));

            oEventSummary.hours = sender.hours;
            oEventSummary.minutes = sender.minutes;
            oEventSummary.maskDays = sender.maskDays;
            // The summary is updated after all three values are copied, so it redraws once with
            // the new schedule.
            oEventSummary.Update();
            oEvent.item.Show(false, true);
        };

        // Delete hides both controls but writes no values back.
        oEvent.onDeleteCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Delete this Event");
            oEvent.item.Show(false, true);
            oEventSummary.item.Show(false, true);
        };

        oEvent.item.size = new Vector3(1.5f, 2, 0);
        // The editor is moved 0.1 along its own negative z before alignment. It starts hidden
        // because isActive is set false after its first Update.
        oEvent.item.transform.Translate(0, 0, -0.1f);
        oEvent.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oEvent.Update();
        oEvent.item.isActive = false;

        // The summary starts enabled, at 9:00 with mask value 21, 1.5 wide and 0.2 high,
        // independent of the editor's 7:30 values.
        oEventSummary.disable = false;
        oEventSummary.hours = 9;
        oEventSummary.minutes = 00;
        oEventSummary.item.size = new Vector3(1.5f, 0.2f, 0.0f);
        oEventSummary.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oEventSummary.maskDays = 21;
        oEventSummary.Update();

        // Opening the editor copies the summary's current time and mask into it, updates it and
        // only then shows it. The editor therefore always opens on the values the summary shows.
        oEventSummary.onEditTimeCallback += delegate(syvelinIGui3dEventSummaryProController sender)
        {
            syvelin.Console.WriteLine("Edit Current Time");
            oEvent.hours = sender.hours;
            oEvent.minutes = sender.minutes;
            oEvent.maskDays = sender.maskDays;
            oEvent.Update();
            oEvent.item.Show(true, true);
        };

        oEventSummary.onEditValueCallback += delegate(syvelinIGui3dEventSummaryProController sender)
        {
            // Only the selected state of the summary's value toggle is logged.
            syvelin.Console.WriteLine("Edit Current Value " + sender.valueController.selected);
        };

        // The summary is updated again after its handlers are attached, then shown.
        oEventSummary.Update();
        oEventSummary.item.Show(true, true);
        return oEventSummary;
    }
    #endregion
    #region Timer

    /// <summary>
    /// Create a timer.
    /// </summary>
    /// <returns>The timer.</returns>
    syvelinIGui3dTimerProController create_timer()
    {
        // Builds a timer screen with five named timers that edits its events through a hidden
        // event editor. Each timer and event change is logged.
        syvelinIGui3dEventProController oEvent = syvelin.Unity.Gui.System.CreateEvent();
        oEvent.titleBar.label = "Special";
        oEvent.maskDays = 31;
        oEvent.hours = 7;
        oEvent.minutes = 30;
        // This back handler formats and hides the editor exactly as in create_event.
        oEvent.onBackCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Back and Save to previous window");

            int oldMask = sender.maskDays;
            string days = string.Empty;
            if ((oldMask & syvelinGui3dDaysProController.MASK_MONDAYS) == syvelinGui3dDaysProController.MASK_MONDAYS)
            {
                days = days + "MO ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_TUSDAYS) == syvelinGui3dDaysProController.MASK_TUSDAYS)
            {
                days = days + "TU ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_WEDNESDAYS) == syvelinGui3dDaysProController.MASK_WEDNESDAYS)
            {
                days = days + "WE ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_THURSDAYS) == syvelinGui3dDaysProController.MASK_THURSDAYS)
            {
                days = days + "TH ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_FRIDAYS) == syvelinGui3dDaysProController.MASK_FRIDAYS)
            {
                days = days + "FR ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SATURDAYS) == syvelinGui3dDaysProController.MASK_SATURDAYS)
            {
                days = days + "SA ";
            }
            if ((oldMask & syvelinGui3dDaysProController.MASK_SUNDAYS) == syvelinGui3dDaysProController.MASK_SUNDAYS)
            {
                days = days + "SU ";
            }
            syvelin.Console.WriteLine("Every " + days + "at " + sender.hours.ToString("D2") + ":" + sender.minutes.ToString("D2"));
            oEvent.item.Show(false, true);
        };

        oEvent.onDeleteCallback += delegate(syvelinIGui3dEventProController sender)
        {
            syvelin.Console.WriteLine("Delete this Event");
            oEvent.item.Show(false, true);
        };

        oEvent.item.size = new Vector3(1, 2, 0);
        oEvent.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oEvent.Update();
        // The editor is configured, updated and then deactivated before it is handed to the timer,
        // so it starts hidden.
        oEvent.item.isActive = false;

        syvelinIGui3dTimerProController oTimer = syvelin.Unity.Gui.System.CreateTimer();
        // SetEventController links this editor to the timer before any timer handlers are
        // attached.
        oTimer.SetEventController(oEvent);
        oTimer.onAddCallback += delegate(syvelinIGui3dTimerProController sender)
        {
            syvelin.Console.WriteLine("Add New Event...");
        };

        oTimer.onBackCallback += delegate(syvelinIGui3dTimerProController sender)
        {
            // Back hides the timer screen through sender.
            syvelin.Console.WriteLine("Back");
            sender.item.Show(false, true);
        };

        oTimer.onDayCallback += delegate(syvelinIGui3dTimerProController sender)
        {
            syvelin.Console.WriteLine("Day Changed: " + sender.currentDay);
        };

        oTimer.onTimerCallback += delegate(syvelinIGui3dTimerProController sender)
        {
            syvelin.Console.WriteLine("Timer Changed: " + sender.currentTimer);
        };

        // After the added event is logged, its value toggle gets an icon: "starred" when selected,
        // otherwise "logo". The Vector4 from icons.Get supplies the texture size from x and y and
        // the texture offset from z and w. Both branches use the iconsSelected texture.
        oTimer.onEventAddCallback += delegate(syvelinIGui3dTimerProController sender, syvelinIGui3dEventSummaryProController summary)
        {
            syvelin.Console.WriteLine("Event Added...");
            syvelin.Console.WriteLine("Timer : " + sender.currentTimer);
            syvelin.Console.WriteLine("Day   : " + sender.currentDay);
            syvelin.Console.WriteLine("Event : " + summary.maskDays + " " + summary.hours + ":" + summary.minutes);
            if (summary.valueController.selected)
            {
                Vector4 vIcon = syvelin.Unity.Gui.System.skin.icons.Get("starred");
                summary.valueController.item.mesh.texture = syvelin.Unity.Gui.System.skin.iconsSelected.texture;
                summary.valueController.item.mesh.textureSize = new Vector3(vIcon.x, vIcon.y);
                summary.valueController.item.mesh.textureOffset = new Vector3(vIcon.z, vIcon.w);
            }
            else
            {
                Vector4 vIcon = syvelin.Unity.Gui.System.skin.icons.Get("logo");
                summary.valueController.item.mesh.texture = syvelin.Unity.Gui.System.skin.iconsSelected.texture;
                summary.valueController.item.mesh.textureSize = new Vector3(vIcon.x, vIcon.y);
                summary.valueController.item.mesh.textureOffset = new Vector3(vIcon.z, vIcon.w);
            }
        };

        // The remove, edit and state handlers only log. The edit handler prints the summary's old
        // values as "From" and the editor's values as "To".
        oTimer.onEventRemoveCallback += delegate(syvelinIGui3dTimerProController sender, syvelinIGui3dEventSummaryProController summary)
        {
            syvelin.Console.WriteLine("Event Removed...");
            syvelin.Console.WriteLine("Timer : " + sender.currentTimer);
            syvelin.Console.WriteLine("Day   : " + sender.currentDay);
            syvelin.Console.WriteLine("Event : " + summary.maskDays + " " + summary.hours + ":" + summary.minutes);
        };

        oTimer.onEventEditCallback += delegate(syvelinIGui3dTimerProController sender, syvelinIGui3dEventProController edit, syvelinIGui3dEventSummaryProController summary)
        {
            syvelin.Console.WriteLine("Event Edit...");
            syvelin.Console.WriteLine("Timer : " + sender.currentTimer);
            syvelin.Console.WriteLine("Day   : " + sender.currentDay);
            syvelin.Console.WriteLine("From  : " + summary.maskDays + " " + summary.hours + ":" + summary.minutes);
            syvelin.Console.WriteLine("To    : " + edit.maskDays + " " + edit.hours + ":" + edit.minutes);
        };

        oTimer.onEventStateCallback += delegate(syvelinIGui3dTimerProController sender, syvelinIGui3dEventSummaryProController summary)
        {
            syvelin.Console.WriteLine("Event Disable...");
            syvelin.Console.WriteLine("Timer : " + sender.currentTimer);
            syvelin.Console.WriteLine("Day   : " + sender.currentDay);
            syvelin.Console.WriteLine("Event : " + summary.maskDays + " " + summary.hours + ":" + summary.minutes);
        };

        // This repeats the icon choice from the add handler, so the icon follows each change to
        // the value toggle.
        oTimer.onEventEditValueCallback += delegate(syvelinIGui3dTimerProController sender, syvelinIGui3dEventSummaryProController summary)
        {
            syvelin.Console.WriteLine("Event Edit Value...");
            if (summary.valueController.selected)
            {
                Vector4 vIcon = syvelin.Unity.Gui.System.skin.icons.Get("starred");
                summary.valueController.item.mesh.texture = syvelin.Unity.Gui.System.skin.iconsSelected.texture;
                summary.valueController.item.mesh.textureSize = new Vector3(vIcon.x, vIcon.y);
                summary.valueController.item.mesh.textureOffset = new Vector3(vIcon.z, vIcon.w);
            }
            else
            {
                Vector4 vIcon = syvelin.Unity.Gui.System.skin.icons.Get("logo");
                summary.valueController.item.mesh.texture = syvelin.Unity.Gui.System.skin.iconsSelected.texture;
                summary.valueController.item.mesh.textureSize = new Vector3(vIcon.x, vIcon.y);
                summary.valueController.item.mesh.textureOffset = new Vector3(vIcon.z, vIcon.w);
            }


        };

        // currentDay is set before the timers are added. currentTimer is set after the five
        // AddTimer calls, so it refers to an existing timer.
        oTimer.currentDay = 0;
        oTimer.AddTimer("Week");
        oTimer.AddTimer("Summer");
        oTimer.AddTimer("Winter");
        oTimer.AddTimer("Holiday");
        oTimer.AddTimer("Special");
        oTimer.currentTimer = 0;

        // The timer spans the camera's full visible width and is 2 units high.
        oTimer.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 2, 0);
        oTimer.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oTimer.Update();
        oTimer.item.Show(true, true);
        return oTimer;
    }
    #endregion
    #region Year Timer Calendar

    /// <summary>
    /// Create a year timer calendar.
    /// </summary>
    /// <returns>The year timer calendar.</returns>
    syvelinIGui3dYearTimerCalendarProController create_year_timer_calendar()
    {
        // Builds a year calendar of named timers that hides on back and logs option and timer
        // changes.
        syvelinIGui3dYearTimerCalendarProController oCalendar = syvelin.Unity.Gui.System.CreateYearTimerCalendar();
        oCalendar.label = "Timers Calendar";

        oCalendar.onBackCallback += delegate(syvelinIGui3dYearTimerCalendarProController sender)
        {
            sender.item.Show(false, true);
        };

        oCalendar.onOptionsCallback += delegate(syvelinIGui3dYearTimerCalendarProController sender)
        {
            syvelin.Console.WriteLine("Open Options...");
        };

        oCalendar.onTimerCallback += delegate(syvelinIGui3dYearTimerCalendarProController sender)
        {
            syvelin.Console.WriteLine("Timer Changed: " + sender.currentTimer);
        };

        // The minimum is the current local time read when this method runs, so earlier days fall
        // below the calendar's minimum.
        oCalendar.calendar.min = System.DateTime.Now;
        oCalendar.AddTimer("Dalberel");
        oCalendar.AddTimer("Summer");
        oCalendar.AddTimer("Winter");
        oCalendar.AddTimer("Holiday");
        oCalendar.AddTimer("Special");
        // currentTimer is set only after all five timers are added.
        oCalendar.currentTimer = 0;

        oCalendar.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, 2, 0);
        oCalendar.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oCalendar.Update();
        oCalendar.item.Show(true, true);
        return oCalendar;
    }
    #endregion
    #region Scroll Bar

    /// <summary>
    /// Create a scroll bar.
    /// </summary>
    /// <returns>The scroll bar.</returns>
    syvelinIGui3dScrollBarProController create_scroll_bar()
    {
        // Builds a vertical scroll bar on the right with a content area twice the visible area in
        // each axis. It is 0.05 thick and has position set to 1.
        syvelinIGui3dScrollBarProController oScrollBar = syvelin.Unity.Gui.System.CreateScrollBar();
        oScrollBar.orientation = EScrollBarOrientation.RightVertical;
        oScrollBar.visibleArea = Vector3.one;
        oScrollBar.contentArea = Vector3.one * 2.0f;
        oScrollBar.thickness = 0.05f;
        oScrollBar.position = 1;
        oScrollBar.Update();
        oScrollBar.item.Show(true, true);
        return oScrollBar;
    }
    #endregion
    #region Drop Down

    /// <summary>
    /// Create a drop down.
    /// </summary>
    /// <returns>The drop down.</returns>
    syvelinIGui3dDropDownProController create_drop_down()
    {
        // Builds a drop down with one gray "..." entry, one entry per skin icon name and one long
        // plain entry. With ten icon names this gives twelve entries.
        syvelinIGui3dDropDownProController oDrop = syvelin.Unity.Gui.System.CreateDropDown();
        oDrop.AddItem("...", Color.gray);
        string[] names = syvelin.Unity.Gui.System.skin.iconsNames;
        Texture2D texture = syvelin.Unity.Gui.System.skin.icons.texture;
        for (int i = 0; i < names.Length; ++i)
        {
            // Each icon entry gets a random color from syvelinMathUtility.CreateRandomColor and
            // the icon rectangle that icons.Get returns for its own name, all from the same icons
            // texture.
            oDrop.AddItem(names[i], syvelinMathUtility.CreateRandomColor(), texture, syvelin.Unity.Gui.System.skin.icons.Get(names[i]));
        }
        // The last entry has neither color nor icon, and its name is long enough to show how long
        // labels are handled.
        oDrop.AddItem("No icon and a very very very very very long name!!!!!");
        oDrop.item.mesh.color = syvelin.Unity.Gui.System.skin.selectionColor;
        oDrop.item.size = new Vector3(1.0f, 0.15f, 0.0f);
        oDrop.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oDrop.item.isDraggable = true;
        oDrop.Update();

        // On each selection, the handler logs the index, looks the entry up with GetItem and shows
        // its name in a message box. It then flips the visual style: Normal becomes EveClassic,
        // and any other style becomes Normal.
        oDrop.onSelectionChangedCallback += delegate(syvelinIGui3dDropDownProController sender)
        {
            syvelin.Console.WriteLine("Selected index :" + sender.selectedItem);
            syvelinGui3dDropDownProController.Item item = sender.GetItem(sender.selectedItem);
            syvelin.Unity.Gui.System.ShowMessageBox("The item selected is " + item.name);
            if (sender.eVisualItemsStyle == syvelinGui3dDropDownProController.EVisualItemsStyle.Normal)
            {
                sender.eVisualItemsStyle = syvelinGui3dDropDownProController.EVisualItemsStyle.EveClassic;
            }
            else
            {
                sender.eVisualItemsStyle = syvelinGui3dDropDownProController.EVisualItemsStyle.Normal;
            }
        };
        return oDrop;
    }
    #endregion
    #region Message Box

    /// <summary>
    /// Create a message box.
    /// </summary>
    /// <returns>The message box.</returns>
    syvelinIGui3dMessageBoxProController create_message_box()
    {
        // Builds a two-button message box. Clicking the selection area hides it. Button 0 hides
        // it. Button 1 turns it into a red-tinted box with a new message and a single "Close"
        // button.
        syvelinIGui3dMessageBoxProController oMessageBox = syvelin.Unity.Gui.System.CreateMessageBox();
        oMessageBox.item.size = new Vector3(1, 1, 0);
        // Both callbacks are assigned with =, so each replaces any handler the field held before.
        oMessageBox.onSelectionAreaCallback = delegate(syvelinIGui3dMessageBoxProController sender)
        {
            syvelin.Console.WriteLine("User clicked the selection aera");
            oMessageBox.item.Show(false, true);
        };
        oMessageBox.onButtonCallback = delegate(syvelinIGui3dMessageBoxProController sender)
        {
            syvelin.Console.WriteLine("User clicked button " + sender.lastButtonID);
            // Button IDs other than 0 and 1 do nothing here.
            switch (sender.lastButtonID)
            {
                case 0:
                    oMessageBox.item.Show(false, true);
                    break;

                case 1:
                    oMessageBox.item.Show(true, true);
                    oMessageBox.selectionAreaColor = Color.red * 0.5f;
                    oMessageBox.message = "You are not so smart...";
                    // SetButtons takes four bool and label pairs. Here only the first pair is
                    // true, while the first setup below enables the first two.
                    oMessageBox.SetButtons(true, "Close", false, "1", false, "2", false, "3");
                    oMessageBox.FitToText();
                    oMessageBox.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
                    oMessageBox.Update();
                    // The button handler replaces itself, so after this branch runs, any button
                    // only hides the box.
                    oMessageBox.onButtonCallback = delegate(syvelinIGui3dMessageBoxProController subsender)
                    {
                        oMessageBox.item.Show(false, true);
                    };
                    break;
            }
        };
        // In both setups the buttons and message are set first, then FitToText sizes the box, then
        // it is aligned and updated.
        oMessageBox.SetButtons(true, "I Agreee!", true, "Is not true!", false, "2", false, "3");
        oMessageBox.message = "The most beautiful thing we can experience is the mysterious.\nIt is the source of all true art and science.\n\n-Albert Einstein";
        oMessageBox.FitToText();
        oMessageBox.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oMessageBox.Update();
        oMessageBox.item.Show(true, true);
        return oMessageBox;
    }
    #endregion
    #region Resize

    /// <summary>
    /// Create the resize.
    /// </summary>
    /// <returns>The resize.</returns>
    syvelinIGui3dResizeProController create_resize()
    {
        //  First of all create a renderer obj
        syvelinIGui3dButtonProController oRenderer = syvelin.Unity.Gui.System.CreateButton();
        // The button that the resize handle attaches to is aligned and updated before the handle
        // is created.
        oRenderer.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oRenderer.Update();

        // After, create resize controler
        syvelinIGui3dResizeProController oResize = syvelin.Unity.Gui.System.CreateResize();
        oResize.item.size = new Vector3(0.1f, 0.1f);
        // The handle, 0.1 by 0.1 with z left at 0, is attached to the button and then updated. The
        // method returns the handle, not the button.
        oResize.AttachTo(oRenderer);
        oResize.Update();
        return oResize;
    }
    #endregion
    #region List

    /// <summary>
    /// Create a list.
    /// </summary>
    /// <returns>The list.</returns>
    syvelinIGui3dListProController create_list()
    {
        // Builds a vertical list of three buttons with its scroll bar active and items centered.
        syvelinIGui3dListProController oList = syvelin.Unity.Gui.System.CreateList();
        oList.scrollBar.item.isActive =  true;
        oList.horizontal = false;
        oList.centerItems = true;
        // The list is 1 unit wide and 2 high.
        oList.item.size = new Vector3(1f, 2f);

        for (int i = 0; i < 3; ++i)
        {
            syvelinIGui3dButtonProController button = syvelin.Unity.Gui.System.CreateButton();
            button.label = "Button " + i;
            // Each button's text uses overflow mode Continue with overflow turned off, and each
            // button is 1 by 0.25 before it is added.
            button.text.overflow = false;
            button.text.eOverflow = syvelinGui3dMeshText.EOverFlow.Continue;
            button.item.size = new Vector3(1f, 0.25f);
            oList.AddItem(button);

            // Only the first button gets the shuffle handler.
            if (i == 0)
            {
                // Every child gets a random size from CreateRandom(0.2f, 1f) along the list's
                // direction and 0.1 across it. The horizontal flag is read at click time. Reorder
                // then lays the children out again with their new sizes.
                button.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)
                {
                    for (int j = 0; j < oList.children.Count; ++j)
                    {
                        syvelinIGui3dBaseController child = oList.children[j];
                        if (oList.horizontal)
                            child.item.size = new Vector3(syvelinMathUtility.CreateRandom(0.2f, 1f), 0.1f, 0.0f);
                        else
                            child.item.size = new Vector3(0.1f, syvelinMathUtility.CreateRandom(0.2f, 1f), 0.0f);
                    }
                    oList.Reorder();
                };
            }
        }
        // On every resize of the list, each child takes the list's width and z but keeps its own
        // height. Vector3 is a struct, so vRef is a local copy and changing its y does not touch
        // the list. For example, a list resized to 1.5 by 2 turns a 0.1 by 0.6 child into 1.5 by
        // 0.6.
        oList.item.onSizeChangedCallback += delegate(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
        {
            Vector3 vRef = oList.item.size;
            for (int j = 0; j < oList.children.Count; ++j)
            {
                syvelinIGui3dBaseController child = oList.children[j];
                vRef.y = child.item.size.y;
                child.item.size = vRef;
            }
        };
        // The list is aligned and updated only after its items and handlers are in place.
        oList.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oList.Update();
        return oList;
    }
    #endregion
    #region Image

    /// <summary>
    /// Create the image.
    /// </summary>
    /// <returns>The image.</returns>
    syvelinIGui3dImageProController create_image()
    {
        // Builds a letterboxed image at half scale over a red background, using the skin's
        // eveIconsSelected texture.
        syvelinIGui3dImageProController oImage = syvelin.Unity.Gui.System.CreateImage();
        oImage.letterBox = true;
        oImage.imageScale = Vector3.one * 0.5f;
        oImage.image = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
        oImage.backgroundColor = Color.red;
        oImage.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oImage.Update();
        return oImage;
    }
    #endregion
    #region Slider

    /// <summary>
    /// Create a slider.
    /// </summary>
    /// <returns>The slider.</returns>
    syvelinIGui3dSliderProController create_slider()
    {
        // Builds a 1.5 by 0.25 slider that logs its value and position on every change.
        syvelinIGui3dSliderProController oSlider = syvelin.Unity.Gui.System.CreateSlider();
        oSlider.onChangeCallback += delegate(syvelinIGui3dSliderProController sender)
        {
            syvelin.Console.WriteLine("Slider value : " + sender.value + " position : " + sender.position);
        };
        oSlider.min = -5;
        oSlider.max = 5;
        oSlider.step = 10;
        // SetValue runs after min, max and step are assigned.
        oSlider.SetValue(-1);
        oSlider.item.size = new Vector3(1.5f, 0.25f);
        oSlider.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oSlider.Update();
        return oSlider;
    }
    #endregion
    #region Color

    /// <summary>
    /// Create the color.
    /// </summary>
    /// <returns>The color.</returns>
    syvelinIGui3dColorProController create_color()
    {
        // Builds a color picker with nine preset slots, IDs 0 to 8, and gray as the current color.
        syvelinIGui3dColorProController oColor = syvelin.Unity.Gui.System.CreateColor();
        oColor.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oColor.SetPresetColor(0, Color.red);
        oColor.SetPresetColor(1, Color.yellow);
        oColor.SetPresetColor(2, Color.green);
        oColor.SetPresetColor(3, Color.cyan);
        oColor.SetPresetColor(4, Color.blue);
        oColor.SetPresetColor(5, Color.magenta);
        oColor.SetPresetColor(6, Color.black);
        oColor.SetPresetColor(7, Color.gray);
        oColor.SetPresetColor(8, Color.white);
        oColor.SetColor(Color.gray);
        // The change handlers are added after SetColor, so they are not yet attached when the
        // initial color is set.
        oColor.onColorChangeCallback += delegate(syvelinIGui3dColorProController sender, Color color)
        {
            syvelin.Console.WriteLine("New Color :" + color);
        };
        oColor.onColorPresetChangeCallback += delegate(syvelinIGui3dColorProController sender, int id, Color color)
        {
            syvelin.Console.WriteLine("New Preset Color :" + id + " " + color);
        };
        oColor.Update();
        return oColor;
    }
    #endregion
    #region Text

    /// <summary>
    /// Create the text.
    /// </summary>
    /// <returns>The text.</returns>
    syvelinIGui3dTextProController create_text(bool password = false)
    {
        // Builds an editable single-line text field at the top of the screen. The password flag
        // comes from the caller and defaults to false.
        syvelinIGui3dTextProController oText = syvelin.Unity.Gui.System.CreateText();
        oText.item.size = new Vector3(1.0f, 0.25f, 0.0f);
        oText.item.AlignToScreen(syvelinAlignUtility.EMode.TopCenter);
        // Text is anchored middle-left, and overflow is off with an overflow scale of half width
        // and full height.
        oText.text.anchor = TextAnchor.MiddleLeft;
        oText.text.password = password;
        oText.text.overflow = false;
        oText.text.overflowScale = new Vector3(0.5f, 1.0f, 0.0f);
        oText.placeholderValue = "put your content here...";
        oText.editable = true;
        // Each keyboard action is logged together with the field's current textValue.
        oText.onKeyboardCallback += delegate(syvelinIKeyboardManagerController sender,
            syvelinKeyboardManagerController.EKeybordAction eAction,
            syvelinIGui3dTextProController textController)
        {
            syvelin.Console.WriteLine(eAction + " -> " + textController.textValue);
        };
        oText.Update();
        return oText;
    }
    #endregion
    #region Login

    /// <summary>
    /// Create the login.
    /// </summary>
    /// <returns>The login.</returns>
    syvelinIGui3dLoginProController create_login()
    {
        // Builds a full-screen login that lists the stored accounts and writes each removal,
        // favorite change and edit back to the account storage.
        syvelinIGui3dLoginProController oLogin = syvelin.Unity.Gui.System.CreateLogin();
        // The size is the camera's visible world extent with z forced to 0, so the login is flat
        // and fills the view.
        Vector3 vSize = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
        vSize.z = 0;
        oLogin.item.size = vSize;
        oLogin.item.AlignToScreen(syvelinAlignUtility.EMode.Center);

       
        // When the screen changes, the size and centering are computed again the same way, reusing
        // the captured vSize local.
        oLogin.item.onScreenChangedCallback += delegate
        {
            vSize = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
            vSize.z = 0;
            oLogin.item.size = vSize;
            oLogin.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        };

        // Create account storage.
        syvelinAccounts accounts = new syvelinAccounts();
        // The accounts object is loaded once here and stays alive through the handlers below that
        // capture it.
        accounts.LoadStorage();

        // Add connections
        for (int i = 0; i < accounts.favoriteAccounts.Count; ++i)
        {
            syvelinIAccount account = accounts.favoriteAccounts[i];
            syvelin.Console.WriteLine(account);
            syvelinGui3dLoginProController.Login login = new syvelinGui3dLoginProController.Login(account.name, account.host, account.user, account.password, account.isFavorite, account.color, account.colorName, account.image);
            oLogin.AddLogin(login);
        }
        for (int i = 0; i < accounts.accounts.Count; ++i)
        {
            syvelinIAccount account = accounts.accounts[i];
            syvelin.Console.WriteLine(account);
            syvelinGui3dLoginProController.Login login = new syvelinGui3dLoginProController.Login(account.name, account.host, account.user, account.password, account.isFavorite, account.color, account.colorName, account.image);
            oLogin.AddLogin(login);
        }
        // When both lists are empty, the storage's default account is added instead, so the screen
        // never starts with no entries from this method.
        if (accounts.favoriteAccounts.Count == 0 && accounts.accounts.Count == 0)
        {
            syvelinIAccount account = accounts.defaultAccount;
            syvelinGui3dLoginProController.Login login = new syvelinGui3dLoginProController.Login(account.name, account.host, account.user, account.password, account.isFavorite, account.color, account.colorName, account.image);
            oLogin.AddLogin(login);
        }

        // Callback
        oLogin.onConnectLoginCallback += delegate(syvelinIGui3dLoginProController sender, syvelinGui3dLoginProController.Login login)
        {
            syvelin.Console.WriteLine("Connect to :" + login);
        };
        // A removed login is deleted from storage by its connectionName.
        oLogin.onRemovedLoginCallback += delegate(syvelinIGui3dLoginProController sender, syvelinGui3dLoginProController.Login login)
        {
            syvelin.Console.WriteLine("Removed :" + login);
            accounts.RemoveStorage(login.connectionName);
        };
        // The favorite flag is written to storage under the login's connectionName.
        oLogin.onFavoriteCallback += delegate(syvelinIGui3dLoginProController sender, syvelinGui3dLoginProController.Login login)
        {
            syvelin.Console.WriteLine("Favorite :" + login);
            accounts.SetFavoriteStorage(login.connectionName, login.isFavorite);
        };
        // Both logins are copied into new syvelinAccount objects. connectionName, hostAddress,
        // userName and userPassword map to name, host, user and password, and the other fields
        // copy across directly. ChangeStorage receives the old account first and the new one
        // second.
        oLogin.onChangeLoginCallback += delegate(syvelinIGui3dLoginProController sender, syvelinGui3dLoginProController.Login newLogin, syvelinGui3dLoginProController.Login oldLogin)
        {
            syvelin.Console.WriteLine("Login changed from " + oldLogin + " to " + newLogin);
            syvelinAccount accountNewLogin = new syvelinAccount();
            accountNewLogin.name = newLogin.connectionName;
            accountNewLogin.host = newLogin.hostAddress;
            accountNewLogin.user = newLogin.userName;
            accountNewLogin.password = newLogin.userPassword;
            accountNewLogin.isFavorite = newLogin.isFavorite;
            accountNewLogin.color = newLogin.color;
            accountNewLogin.colorName = newLogin.colorName;
            accountNewLogin.image = newLogin.image;
            syvelinAccount accountOldLogin = new syvelinAccount();
            accountOldLogin.name = oldLogin.connectionName;
            accountOldLogin.host = oldLogin.hostAddress;
            accountOldLogin.user = oldLogin.userName;
            accountOldLogin.password = oldLogin.userPassword;
            accountOldLogin.isFavorite = oldLogin.isFavorite;
            accountOldLogin.color = oldLogin.color;
            accountOldLogin.colorName = oldLogin.colorName;
            accountOldLogin.image = oldLogin.image;
            accounts.ChangeStorage(accountOldLogin, accountNewLogin);
        };
        return oLogin;
    }
    #endregion
    #region Pop Up

    /// <summary>
    /// Create a popup.
    /// </summary>
    /// <returns>The popup.</returns>
    syvelinIGui3dBaseController create_popup()
    {
        // Builds a button that shows and hides a drop down on the popup layer.
        syvelinIGui3dButtonProController button = syvelin.Unity.Gui.System.CreateButton();
        button.text.overflow = false;
        // The label wraps onto new lines within the 0.5 by 0.5 button.
        button.text.eOverflow = syvelinGui3dMeshText.EOverFlow.AddNewLine;
        button.label = "Click me to show/hide dropdown";
        button.item.size = new Vector3(0.5f, 0.5f);
        button.item.AlignToScreen(syvelinAlignUtility.EMode.Center);

        // The drop down comes from create_drop_down, so it also carries that method's selection
        // handler. It starts inactive.
        syvelinIGui3dDropDownProController drop = create_drop_down();
        drop.item.isActive = false;
        // The drop down's isActive flag is the only toggle state. An active drop down is
        // deactivated and the popup layer hidden. Otherwise it is activated and passed to
        // ShowLayerPopUp.
        button.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)
        {
            if (drop.item.isActive)
            {
                drop.item.isActive = false;
                syvelin.Unity.Gui.System.HideLayerPopUp();
            }
            else
            {
                drop.item.isActive = true;
                syvelin.Unity.Gui.System.ShowLayerPopUp(drop);
            }
        };
        return button;
    }
    #endregion
}
