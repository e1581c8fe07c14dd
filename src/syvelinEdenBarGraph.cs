/*
 * Shows a numeric parameter as a bar graph laid over the button on the same GameObject. Awake
 * takes the button, makes it non-interactive and transparent, and creates a bar graph child that
 * follows the button's size. Values arrive through the parameter controller's data callback and
 * are parsed into the bar value. Each data or view change reruns refresh_status to copy colours
 * and set visibility.
 */
using syvelin.Eden;
using UnityEngine;

public class syvelinEdenBarGraph : MonoBehaviour
{
    private syvelinIGui3dButtonController _btn;
    private syvelinIGui3dBarGraphController _bar;

    private syvelinEdenParameterController _edenController = new syvelinEdenParameterController();
    private syvelinEdenConponentGui _componentGui = new syvelinEdenConponentGui();


    public syvelinIEdenParameterController syvelinIEdenParameterController { get { return _edenController; } }

    public syvelinIEdenConponentGui syvelinIEdenConponentGui { get { return _componentGui; } }

    public syvelinIGui3dBarGraphController syvelinIGui3dBarGraphController { get { return _bar; } }

    void Awake()
    {
        useGUILayout = false;
        _edenController.onDataCallback += syvelin_eden_OnData;
        // Requires a syvelinGui3dButton on this GameObject.
        _btn = GetComponent<syvelinGui3dButton>().syvelinController;
        _btn.item.isInteractive = false;
        _btn.item.onSizeChangedCallback += syvelin_on_button_size;

        _btn.item.mesh.isTrasparent = true;
     
        _bar = syvelinGui3dSystem.Create3dBarGraph().syvelinController;
        _bar.item.isInteractive = false;
        _bar.item.transform.parent = transform;
        _bar.item.transform.localPosition = new Vector3(0, 0, 0);

        // View changes update the hide and interactive data before refreshing, so visibility reads
        // the new values.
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

	
    void OnEnable()
    {

        refresh_status();

    }

    void OnDisable()
    {
    }





    void syvelin_on_button_size(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {

        _bar.item.size = newSize;
    }


    void syvelin_eden_OnData(IFrame iFrame)
    {
        string value = iFrame.GetAsString();
        // Only the first space-separated token is parsed. For example, " 42.5 kg" gives 42.5,
        // while text that does not parse sets the bar to 0.
        value = value.Trim(' ');
        int index = value.IndexOf(' ');
        if (index > -1)
        {
            value = value.Substring(0, index);
        }
        float size = 0;
        if(float.TryParse(value, out size))
        {
            _bar.value = size;
        }
        else
        {
            _bar.value = 0;
        }
      
        refresh_status();
    }

    void waiting_state()
    {
    }

    void refresh_gui()
    {
    }



    void refresh_status()
    {

  
        if (_edenController.waitingResponse)
        {
            waiting_state();
        }
        else
        {
            // Graphic state 0 of the button text supplies the colour for both texts.
            syvelinGui3dMeshTextGraphicState buttonState = _btn.text.GetGraphicState(0);
   
            Color textColor = buttonState.color;
            _bar.text.color = textColor;
            _btn.text.color = textColor;

            // TextOnly, Classic and Modal keep the mesh's current graphic state; other modes reset
            // it to state 0.
            switch(_componentGui.viewMode)
            {
                case syvelinEEdenConponentGuiViewMode.TextOnly:
                case syvelinEEdenConponentGuiViewMode.Classic:
                case syvelinEEdenConponentGuiViewMode.Modal:
                    break;
                default:
                    _btn.item.mesh.SetGraphicState(0);
                    break;
            }
        }

        // Hidden always deactivates the button; every other mode follows isHide.
        switch(_componentGui.viewMode)
        {
            case syvelinEEdenConponentGuiViewMode.Modal:
                _btn.item.isActive = !_componentGui.isHide;
                break;
            case syvelinEEdenConponentGuiViewMode.Hidden:
                _btn.item.isActive = false;
                break;
            default:
                _btn.item.isActive = !_componentGui.isHide;
                break;
        }


    }

}
