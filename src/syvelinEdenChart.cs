/*
 * Shows a chart built from JSON data, laid over the button on the same GameObject. Awake makes the
 * button non-interactive and transparent and creates a chart child sized with the button. It also
 * forwards the button's child selection notices to a syvelinSelectable on the parent GameObject.
 * Data from the parameter controller rebuilds the chart. Data and view changes rerun
 * refresh_status, which sets the graphic state and visibility when no response is pending.
 */
using UnityEngine;
using syvelin.Eden;
using System;


public class syvelinEdenChart : MonoBehaviour
{
    private syvelinIGui3dButtonController _btn;
    private syvelinIGui3dChartController _chart;

    private syvelinEdenParameterController _edenController = new syvelinEdenParameterController();
    private syvelinEdenConponentGui _componentGui = new syvelinEdenConponentGui();


    public syvelinIEdenParameterController syvelinIEdenParameterController { get { return _edenController; } }

    public syvelinIEdenConponentGui syvelinIEdenConponentGui { get { return _componentGui; } }

 
    public syvelinIGui3dChartController syvelinIGui3dChartController { get { return _chart; } }

    void Awake()
    {
        useGUILayout = false;
        _edenController.onDataCallback += syvelin_eden_OnData;

        _btn = GetComponent<syvelinGui3dButton>().syvelinController;
        _btn.item.isInteractive = false;
        _btn.item.onSizeChangedCallback += syvelin_on_button_size;

        _btn.item.mesh.isTrasparent = true;

        _chart = syvelinGui3dSystem.Create3dChart().syvelinController;

        _chart.item.transform.parent = transform;
        _chart.item.transform.localPosition = new Vector3(0, 0, 0);
        _chart.item.selectionCallbacks.lostClickIfDragged = true;

        // Selection notices on the button go up to the parent's syvelinSelectable when the parent
        // has one; without a parent or that component, they stop here.
        _btn.item.selectable.parentNotify = true;
        _btn.item.selectable.onChildrenNotify +=
               delegate(syvelinSelectionManager.SelectionData oData)
               {
                   GameObject parent = this.transform.parent != null ? this.transform.parent.gameObject : null;
                   if (parent != null)
                   {
                       syvelinSelectable selectable = parent.GetComponent<syvelinSelectable>();
                       if (selectable != null)
                       {
                           selectable.onChildrenNotify(oData);
                       }
                   }
               };
        _componentGui.onViewCallback += (uint prmID, object value) =>
        {
            _componentGui.SetHideData(prmID, value);
            _componentGui.SetInteractiveData(prmID, value);
            refresh_status();
        };

    }

    void Start()
    {

    }

    void Update()
    {

    }

    void Destroy()
    {
    }
   
    void syvelin_on_button_size(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        _chart.item.size = newSize;
    }


    void syvelin_eden_OnData(IFrame iFrame)
    {

        try
        {
            // A payload that fails to build is logged and does not propagate, and the status still
            // refreshes afterwards.
            _chart.BuildFromJsonData(iFrame.GetAsString());
        }
        catch (System.Exception err)
        {
            syvelin.Console.WriteLine(err);
        }

        refresh_status();
    }

    void waiting_state()
    {
    }

    void refresh_gui()
    {

        // The mesh returns to graphic state 0 on every refresh. Hidden always deactivates the
        // button, and other modes follow isHide.
        _btn.item.mesh.SetGraphicState(0);
        switch (_componentGui.viewMode)
        {
            case syvelinEEdenConponentGuiViewMode.Hidden:
                _btn.item.isActive = false;
                break;
            default:
                _btn.item.isActive = !_componentGui.isHide;
                break;
        }

    }


    void refresh_status()
    {

        if (_edenController.waitingResponse)
        {
            waiting_state();
        }
        else
        {
            refresh_gui();
        }
    }

#pragma warning disable 414
    /// <summary>
    /// Fills the chart with random stacked columns. Each of the bars columns has 3 segments, and
    /// all segment values sit in one flat array that cursorIndex walks. For example, the third of 7
    /// columns uses entries 6 to 8.
    /// </summary>
    private void demo_ramdom(int bars = 7)
    {

        int[] segments = new int[bars];
        float[] position = new float[bars];
        float[] size = new float[bars];
        float[] value = new float[0];
        Color[] color = new Color[0];

        // Every column gets the same position and width, 1/(2*bars). For example, 7 bars give
        // 1/14, about 0.071.
        float part = 1f / (bars * 2f);

        int cursorIndex = 0;
        for (int n = 0; n < bars; n++)
        {
            position[n] = part;
            size[n] = part;

            segments[n] = 3;
            Array.Resize<float>(ref value, value.Length + segments[n]);
            Array.Resize<Color>(ref color, value.Length + segments[n]);
            for (int i = 0; i < segments[n]; i++)
            {
                Color cColor = Color.black;
                // Segments are coloured green, orange and red from the first, each at alpha 0.8,
                // with random values on the 0 to 1 chart range set below.
                switch (i)
                {
                    case 0:
                        cColor = Color.green;
                        break;
                    case 1:
                        cColor = new Color(1, 0.5f, 0, 1);
                        break;
                    case 2:
                        cColor = Color.red;
                        break;

                    case 3:
                        cColor = Color.green;
                        break;

                }
                value[cursorIndex + i] = syvelinMathUtility.CreateRandom(0.05f, 0.4f);
                color[cursorIndex + i] = cColor;
                color[cursorIndex + i].a = 0.8f;
            }
            cursorIndex += segments[n];
        }


        _chart.min = 0;
        _chart.max = 1;
        _chart.meshChart.eType = EChartType.Column;
        _chart.meshChart.SetColumn(bars, segments, position, size, value, color);
        // Multiplying by 0 zeroes all four components, giving a fully transparent background.
        _chart.backgroundColor = Color.black * 0;
        _chart.meshChart.Update();

        _chart.Update();

    }
}
