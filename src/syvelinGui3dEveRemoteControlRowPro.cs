using syvelin.Unity.Gui;
using UnityEngine;

public class syvelinGui3dEveRemoteControlRowPro : MonoBehaviour
{
  private syvelinGui3dEveRemoteControlRowProController _controller = new syvelinGui3dEveRemoteControlRowProController();

  /// <summary>The composition button controller. In order to customize this element, you will need to draw a new 3d element, create a new script and instantiate it as a gameObject child of an existing composted button element.</summary>
  public syvelinIGui3dEveRemoteControlRowProController syvelinController { get { return _controller; } }

  /// <summary>Unity callback. Everytime a component is created it gets called.</summary>
  private void Awake()
  {
    useGUILayout = false;
    _controller.onAwake(this);
  }

  /// <summary>Unity callback. Everytime a component gameObject is about to be destroyed this component gets called.</summary>
  private void OnDestroy()
  {
    _controller.onDestroy();
  }
}
