/*
 * Drives a login-then-browse client on top of an EveClient controller. Awake sets up settings
 * storage and the GUI, attaches the client, hooks its info, error, loading and ready callbacks,
 * and creates back and logout buttons that start hidden. Start builds the login panel and a hidden
 * progress slider, and a login submit starts the connection. Loading updates the slider; when the
 * scene is ready, the login panel is removed, image textures are rebuilt into m_resources and Buid
 * fills ctrl's lists from the scene tree. Back, BackRow and Logout move up the tree or return to
 * the login panel, sharing ctrl, m_resources and the button state.
 */
using UnityEngine;
using System.Collections;

public class eve_model : MonoBehaviour
{
  /// <summary>
  /// Obtained from the EveClient component added in Awake, so Start and the callbacks depend on
  /// Awake having reached that step.
  /// </summary>
  private syvelin.Unity.IEveClientController m_eve;
  /// <summary>
  /// Holds the textures built from scene images; it is emptied on scene ready, logout and destroy.
  /// </summary>
  private syvelin.Unity.ResourcesManager m_resources = new syvelin.Unity.ResourcesManager();
  private msSceneController ctrl = new msSceneController();
  private System.Collections.Generic.List<syvelin.Tree<syvelin.Eden.SceneGraph.Base>> model;

  private syvelinIGui3dButtonProController _back;
  private syvelinIGui3dButtonProController _logout;
  private syvelinIGui3dLoginProController login;
  private syvelinIGui3dSliderProController _downloadSlider;
  /// <summary>
  /// Set only by the end callbacks of showHome and hideHome, and read on screen resize to decide
  /// whether the back button sits on or off its shown position.
  /// </summary>
  private bool _backIsVisible = false;

  // Use this for initialization
  void Awake()
  {
    // An exception in any step skips every later step, such as creating the logout button, and is
    // only logged.
    try
    {
      msUtility.UseFahrenheit = false;

      syvelin.Storage.Data.Setting.pathDb = syvelin.Globals.DirectoryUserData + syvelin.Globals.DirectorySeparatorChar + "setting.eden";
      syvelin.Storage.Data.Setting.Create();

      syvelin.Unity.Gui.System.Init(this, 60, false, syvelinEGui3dSkinPro.Eve);

      gameObject.AddComponent<MediaStreamManager>();

      // All client callbacks are hooked here, before Start's login handler can call m_eve.Start.
      m_eve = gameObject.AddComponent<syvelin.Unity.EveClient>().syvelinController;
      m_eve.syncDb = true;
      m_eve.onInfoCallback += onInfo;
      m_eve.onErrorCallback += onError;
      m_eve.onSceneReadyCallback += onSceneReady;
      m_eve.onSceneLoadingCallback += onSceneLoading;
      // ctrl is given the same controller instance, so both act on one connection.
      ctrl.EveController = m_eve; 
                  
      // Clicking an item in ctrl's lists calls Buid with that item's node, which drives navigation
      // down the tree.
      ctrl.onClickedCallback += Buid;
      
      _back = syvelin.Unity.Gui.System.CreateButton();
      _back.item.name = "backButton";
      _back.onClickedCallback += (sender) => { Back(); };      
      _back.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
      _back.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0), 0);
      // The x is worldViewMin.x minus the button's own width, one button width left of the logout
      // button's x, which is the hidden position that showHome slides from.
      _back.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x - _back.item.size.x, 1, -0.01f);
      // On resize the size is recomputed from the row height and the x is chosen from
      // _backIsVisible, matching the end positions used by showHome and hideHome.
      _back.item.onScreenChangedCallback = (w, h) =>
      {
        if (_backIsVisible)
        {
          _back.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0), 0);
          _back.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x, 1, -0.01f);
        }
        else
        {
          _back.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0), 0);
          _back.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x - _back.item.size.x, 1, -0.01f);
        }
      };
      _back.text.text = string.Empty;
      _back.onGfxStateCallback += (sender, eState) =>
      {

      };      
      _back.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveHomeBackground;
      _back.item.mesh.color = Color.white;
      _back.Update();
      // Kept inactive until onSceneReady.
      _back.item.isActive = false;


      _logout = syvelin.Unity.Gui.System.CreateButton();
      _logout.item.name = "logoutButton";
      _logout.onClickedCallback += (sender) => { Logout(); };
      _logout.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
      _logout.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0), 0);
      _logout.item.mesh.scale = new Vector3(.5f, .5f);
      _logout.item.mesh.Update();
      // Same x as the shown back button but a different z, so the two buttons stack at one screen
      // spot.
      _logout.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x, 1, -0.005f);
      _logout.item.onScreenChangedCallback = (w, h) =>
      {
        _logout.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0), 0);
        _logout.item.transform.position = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x, 1, -0.005f);
      };
      _logout.text.text = string.Empty;
      _logout.onGfxStateCallback += (sender, eState) =>
      {

      };      
      _logout.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveSettingBackground;
      _logout.item.mesh.color = Color.white;
      _logout.Update();
      _logout.item.isActive = false;
    }
    catch (System.Exception e)
    {
      Debug.Log(e);
      syvelin.Console.WriteLine(e);
    }
  }

  void OnDestroy()
  {
    try
    {
      m_resources.DestroyAllResources();
    }
    catch (System.Exception e)
    {
      syvelin.Console.WriteLine(e);
    }
  }

  void Start()
  {
    try
    {
      // The login panel must exist before its connect callback is assigned below.
      login = msTest.create_login();

      _downloadSlider = syvelin.Unity.Gui.System.CreateSlider();
      // Width spans the full view width and height is 30% of a row; a row height of 1.0 gives a
      // 0.3 high bar.
      _downloadSlider.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0) * 0.3f);
      _downloadSlider.item.AlignToScreen(syvelinAlignUtility.EMode.BottomLeft);
      // Keeps the x and y set by AlignToScreen and only changes z.
      _downloadSlider.item.transform.localPosition = new Vector3(_downloadSlider.item.transform.localPosition.x, _downloadSlider.item.transform.localPosition.y, -0.1f);
      _downloadSlider.item.onScreenChangedCallback = (w, h) =>
      {
        _downloadSlider.item.size = new Vector3(syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x, msUtility.CalculateHeightRow(0) * 0.3f);
        _downloadSlider.item.AlignToScreen(syvelinAlignUtility.EMode.BottomLeft);
        _downloadSlider.item.transform.localPosition = new Vector3(_downloadSlider.item.transform.localPosition.x, _downloadSlider.item.transform.localPosition.y, -0.1f);
      };

		  // Track and handler get no texture and a zero-alpha colour, and the slider is neither
		  // shown nor clickable until loading or an error activates it.
		  _downloadSlider.handler.item.mesh.texture = null;
      _downloadSlider.handler.item.mesh.color = new Color(0, 0, 0, 0);
      _downloadSlider.item.mesh.texture = null;
      _downloadSlider.item.mesh.color = new Color(0, 0, 0, 0);
      _downloadSlider.item.isActive = false;
      _downloadSlider.item.isInteractive = false;

      // The port is fixed at 18000; only host, user, password and connection name come from the
      // form.
      login.onConnectLoginCallback = (sender, loginData) =>
      {
        m_eve.Start(loginData.hostAddress, 18000, loginData.userName, loginData.userPassword, loginData.connectionName);
      };
    }
    catch (System.Exception e)
    {
      syvelin.Console.WriteLine(e);
    }
  }

  void onInfo(syvelin.Unity.IEveClientController sender, string strInfo)
  {
    syvelin.Console.WriteLine("Info:" + strInfo);
  }

  void onError(syvelin.Unity.IEveClientController sender, string strInfo)
  {
    syvelin.Console.WriteLine("Error:" + strInfo);

    // A failure while the slider is hidden and the login panel still exists shows a full bar so
    // the error flash is visible; if the slider is already showing progress, only the flash runs.
    if (_downloadSlider != null && _downloadSlider.item.isActive == false && login != null)
    {
      _downloadSlider.item.isActive = true;
      _downloadSlider.SetValue(1);
      StartCoroutine("co_DownloadSliderError");
    }
    else if (_downloadSlider != null && _downloadSlider.item.isActive == true)
    {
      StartCoroutine("co_DownloadSliderError");
    }
  }

  /// <summary>
  /// Swaps the fill to an orange at alpha 100 of 255 for one second, then restores the saved colour
  /// and hides the slider.
  /// </summary>
  private System.Collections.IEnumerator co_DownloadSliderError()
  {
    Color32 previousColor = _downloadSlider.filledAreaColor;
    _downloadSlider.filledAreaColor = new Color32(255, 79, 0, 100);
    yield return new WaitForSeconds(1);
    _downloadSlider.filledAreaColor = previousColor;
    _downloadSlider.item.isActive = false;
  }

  void onSceneReady(syvelin.Unity.IEveClientController sender)
  {
    if (_downloadSlider != null && _downloadSlider.item.isActive == true)
    {
      _downloadSlider.item.isActive = false;
    }

    // Old lists and textures are cleared before this scene's textures are created, so no texture
    // from the previous scene stays in m_resources.
    ctrl.Clean();

    if (login != null)
    {
      // The login panel is destroyed only on the first ready after a login.
      Destroy(login.item.gameObject);
      login = null;
    }
    _back.item.isActive = true;
    _logout.item.isActive = true;

    m_resources.DestroyAllResources();

    try
    {
      var model = m_eve.scene;
      var scene = model.data as syvelin.Eden.SceneGraph.Scene;
      // The scene's isArabic flag is copied into a static setting of syvelinGui3dMeshText.
      syvelinGui3dMeshText.isArabic = scene.isArabic;

      foreach (var i in scene.images)
      {
        // A selected variant is stored under the id plus "_selected", so an image "logo" yields
        // "logo" and "logo_selected".
        if(i.Value.data != null)
          m_resources.CreateTexture2D(i.Value.id, i.Value.data);
        if (i.Value.dataSelected != null)
          m_resources.CreateTexture2D(i.Value.id + "_selected", i.Value.dataSelected);
      }

      m_eve.QueryAllParametersValue();
      // Builds the first level from the root node with no sender.
      Buid(null, model);
    }
    catch (System.Exception e)
    {
       syvelin.Console.WriteLine(e);
    }
  }

  void onSceneLoading(syvelin.Unity.IEveClientController sender, syvelin.Eden.TcpClientEve.IDownloadConfiguration iDonwload)
  {
    if (_downloadSlider != null && _downloadSlider.item.isActive == false)
    {
      _downloadSlider.item.isActive = true;
    }

    // The int cast truncates, so 0.429 logs "Loading 42 %".
    syvelin.Console.WriteLine("Loading " + (int)(iDonwload.percentage * 100) + " %");
    _downloadSlider.SetValue(iDonwload.percentage);
  }

  private void Buid(syvelinIGui3dBaseController sender, syvelin.Tree<syvelin.Eden.SceneGraph.Base> node)
  {
    // The back handler is attached only once, and only after RowList exists.
    if (ctrl.RowList != null && ctrl.RowList.onBackCallback == null)
    {
      ctrl.RowList.onBackCallback = (senders) =>
      {
        BackRow();
      };
    }

    // Nodes without children change nothing, so clicking a leaf keeps the current lists.
    if (node.children.Count > 0)
    {
      // A first child of type MainBar slides the back button away; any other child type slides it
      // in.
      if (node.children[0].data.eType == syvelin.Eden.SceneGraph.EType.MainBar)
      {
        hideHome();
      }
      else
      {
        showHome();
      }

      ctrl.PopulateList(node, m_resources);      

      // Assigned once, so repeated builds do not add more hide handlers.
      if (ctrl.RowList.onEndHide == null)
      {
        ctrl.RowList.onEndHide = () => { MediaStreamManager.OnHideRow(); };
      }
    }
  }

  private void Back()
  {
    // At the root node (no parent) the call does nothing.
    if (ctrl.CurrentNode.parent != null)
    {
      hideHome();
      ctrl.RowList.Hide();
      ctrl.TabList.Hide();
      ctrl.MainList.Show();
    }
  }

  private void BackRow()
  {
    if (ctrl.CurrentNode.parent != null)
    {
      // Leaving a MainBar level also runs Back before the parent's lists are repopulated.
      if (ctrl.CurrentNode.data.eType == syvelin.Eden.SceneGraph.EType.MainBar)
      {        
        Back();
      }

      ctrl.PopulateList(ctrl.CurrentNode.parent, m_resources);
    }
  }

  private void showHome()
  {
    // Every call adds a new clip component to the button's GameObject.
    var clip = _back.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
    var anim = clip.syvelinAnimationClip;
    anim.duration = 0.3f;
    anim.easeType = syvelinAnimatorEase.EType.OutLinear;
    anim.start = _back.item.transform.position;
    // end equals start; the update and end callbacks ignore it and lerp toward worldViewMin.x
    // recomputed each frame, so the target follows camera changes.
    anim.end = new Vector3(_back.item.transform.position.x, _back.item.transform.position.y, _back.item.transform.position.z);
    anim.onStartCallback += (sender, easeDelta) =>
    {
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta);
    };
    anim.onUpdateCallback += (sender, easeDelta) =>
    {
      Vector3 t = syvelin.Unity.Gui.System.mainCamera.worldViewMin;
      t = new Vector3(t.x, 1, _back.item.transform.position.z);
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, t, easeDelta);
    };
    anim.onEndCallback += (sender, easeDelta) =>
    {
      Vector3 t = syvelin.Unity.Gui.System.mainCamera.worldViewMin;
      t = new Vector3(t.x, 1, _back.item.transform.position.z);
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, t, easeDelta);
      _backIsVisible = true;
    };
    
    anim.Start(0);
  }

  private void hideHome()
  {
    var clip = _back.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
    var anim = clip.syvelinAnimationClip;
    anim.duration = 0.3f;
    anim.easeType = syvelinAnimatorEase.EType.OutLinear;
    anim.start = _back.item.transform.position;
    // end is one button width to the left, the same hidden x used in Awake.
    anim.end = new Vector3(_back.item.transform.position.x - _back.item.size.x, _back.item.transform.position.y, _back.item.transform.position.z);
    anim.onStartCallback += (sender, easeDelta) =>
    {
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta);
    };
    anim.onUpdateCallback += (sender, easeDelta) =>
    {
      Vector3 t = syvelin.Unity.Gui.System.mainCamera.worldViewMin;
      t = new Vector3(t.x - _back.item.size.x, 1, _back.item.transform.position.z);
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, t, easeDelta);
    };
    anim.onEndCallback += (sender, easeDelta) =>
    {
      Vector3 t = syvelin.Unity.Gui.System.mainCamera.worldViewMin;
      t = new Vector3(t.x - _back.item.size.x, 1, _back.item.transform.position.z);
      _back.item.transform.position = Vector3.Lerp((Vector3)sender.start, t, easeDelta);
      _backIsVisible = false;
    };
    anim.Start(0);
  }
  
  void Logout()
  {
    // The client is stopped before resources and lists are cleared, then a new login panel gets
    // the same connect handler as in Start.
    m_eve.Stop();
    m_resources.DestroyAllResources();    
    ctrl.Clean();
    _back.item.isActive = false;
    _logout.item.isActive = false;
    login = msTest.create_login();
    login.onConnectLoginCallback = (sender, loginData) =>
    {
      m_eve.Start(loginData.hostAddress, 18000, loginData.userName, loginData.userPassword, loginData.connectionName);
    };
	}
}
