/*
 * Bootstraps an Eden scene in Unity. Awake points the settings store at a file in the user data
 * directory, creates it, starts the GUI system with the Eve skin, builds shared GUI resources and
 * creates a static scene object whose controller is set to connect by itself. Start then checks
 * the active skin and, for Quadera, turns auto-connect off, hides the login item and starts the
 * client driver directly.
 */
using System;
using UnityEngine;

using syvelin;
using syvelin.Unity;
using syvelin.Unity.Gui;

using Console = syvelin.Console;
using Storage = syvelin.Storage;

public class eden_main : MonoBehaviour
{
    public  static string VERSION = "1.5.1 (05/01/2016 20:31:08)";   
    private syvelinIEdenSceneController     m_scene;
    public  syvelinIEdenSceneController     syvelinIEdenSceneController { get { return m_scene; } }    
    public Canvas UICanvas;
    private int screenID;
    void Awake()
    {
        try
        {            
            Storage.Data.Setting.pathDb = Globals.DirectoryUserData + Globals.DirectorySeparatorChar + "setting.eden";
            Storage.Data.Setting.Create();            
            syvelin.Unity.Gui.System.Init(this, 60, false, syvelinEGui3dSkinPro.Eve);

            syvelinGui3dSystem.BuildSharedResources();


            GameObject _goScene = new GameObject("syvelinEdenScene");
            _goScene.isStatic = true;
            // The scene component's controller is kept in m_scene for Start to use; Unity runs
            // Awake before Start, so it is already assigned when Start reads it, unless an
            // exception stopped Awake before this line.
            m_scene = _goScene.AddComponent<syvelinEdenScene>().syvelinController;
            m_scene.autoConnect = true;
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e);
        }
    }
    void Start()
    {
        if (syvelinGui3dSystem.skin.eSkin == syvelinEGui3dSkinPro.Quadera)
        {
            m_scene.autoConnect = false;
            m_scene.login.item.isActive = false;
            // the Quadera controller's account comes from the settings EDEN_USER and EDEN_PASSWORD
            m_scene.client.driver.Start("controller.example", 18000, Environment.GetEnvironmentVariable("EDEN_USER"), Environment.GetEnvironmentVariable("EDEN_PASSWORD"));
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

  
}
