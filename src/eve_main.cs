/*
 * Connects an Eve client to a server and builds a demo from the scene it delivers. Awake sets up
 * settings storage and the GUI, adds the client component and wires callbacks that log info,
 * errors and loading progress and react to a ready scene; Start then opens the connection. Each
 * time the scene is ready, the textures made for the previous scene are destroyed and demo
 * rebuilds them from the scene's images. It then binds a colour preset and one switch to the
 * server, lists nodes found by tag and reads icon textures. Textures stay in m_resources until the
 * next ready scene or OnDestroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using syvelin;
using syvelin.Unity;

using syvelin.Unity.Gui;


using syvelin.Eden.SceneGraph;

using Console = syvelin.Console;
using Profiler = syvelin.Profiler;


public class eve_main : MonoBehaviour
{
    private IEveClientController    m_eve;
    /// <summary>
    /// Holds every texture made in demo, keyed by image id; it is emptied on each ready scene and
    /// when this component is destroyed.
    /// </summary>
    private ResourcesManager        m_resources = new ResourcesManager();
    /// <summary>
    /// Button made for the switch found in demo; it is kept so that a later ready scene can destroy
    /// it before making a new one.
    /// </summary>
    private syvelinIGui3dButtonProController m_button;

    void Awake()
    {
        try
        {            
            syvelin.Storage.Data.Setting.pathDb = Globals.DirectoryUserData + Globals.DirectorySeparatorChar + "setting.eden";
            syvelin.Storage.Data.Setting.Create();            
            syvelin.Unity.Gui.System.Init(this, 60, false, syvelinEGui3dSkinPro.Eve);
            syvelinGui3dSystem.Init(this);       
            m_eve = gameObject.AddComponent<EveClient>().syvelinController;            
            m_eve.syncDb = true;

            m_eve.onInfoCallback += onInfo;
            m_eve.onErrorCallback += onError;
            m_eve.onSceneReadyCallback += onSceneReady;
            m_eve.onSceneLoadingCallback += onSceneLoading;
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e);
        }
    }
    void OnDestroy()
    {
        try
        {
            m_resources.DestroyAllResources();
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e);
        }
    }
    void Start()
    {
        m_eve.Start(System.Environment.GetEnvironmentVariable("EVE_HOST") ?? "10.0.0.101", 18000, "admin", "password", "Connection Name");
    }


    void onInfo(IEveClientController sender, string strInfo)
    {
        Console.WriteLine("Info:" + strInfo);
    }
    void onError(IEveClientController sender, string strInfo)
    {
        Console.WriteLine("Error:" + strInfo);
    }
    void onSceneReady(IEveClientController sender)
    {


        Profiler.Begin("Build Scene", true);
        try
        {
            // Clearing first stops textures of an earlier scene from piling up when the scene
            // becomes ready again; demo then fills the store anew.
            m_resources.DestroyAllResources();
            demo();
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e);
        }
        Profiler.End(true);
    }
    void onSceneLoading(IEveClientController sender, syvelin.Eden.TcpClientEve.IDownloadConfiguration iDonwload)
    {
       // percentage is a fraction, so 0.457 becomes 45.7 and the int cast truncates it, logging
       // "Loading 45 %".
       Console.WriteLine("Loading "+(int)(iDonwload.percentage*100f)+" %");
    }
    void demo()
    {
        try 
        {
             syvelin.Tree<Base> _treeScene = m_eve.scene;
            // The root's data is cast with as, so a root that is not a Scene gives null, and the
            // first property read throws into the catch below, which only logs it.
            Scene _scene = (_treeScene.data as Scene); 
            if (_scene.isGuiMapStyle) 
            { 
                Console.WriteLine("Map Interface"); 
            } 
            else 
            { 
                Console.WriteLine("List Interface"); 
            }
            //prebuild all images
            foreach (KeyValuePair<string, SourceImage> _iImage in _scene.images)
            {   
                // An image may carry a normal and a selected bitmap; the selected one is stored
                // under the id plus "_selected" so both can be found from the same id.
                if (_iImage.Value.data != null)
                {
                    m_resources.CreateTexture2D(_iImage.Value.id, _iImage.Value.data);
                }
                if (_iImage.Value.dataSelected != null)
                { 
                    m_resources.CreateTexture2D(_iImage.Value.id + "_selected", _iImage.Value.dataSelected);
                }
            }


            // builds all  primary nodes
            syvelin.Tree<Base>.Traverse(_treeScene);

            // triggers all faders value
            m_eve.QueryAllParametersValue();
            
            
            //Actioner
            ColorPreset _colorPreset = _scene.colorPresets[0];
            // Model changes start on this side and are sent to the server with DispatchNodeValue;
            // Eve changes come from the server and are only logged. Any other EChanger value is
            // ignored.
            _colorPreset.onValueChangeCallback = (sender,eChanger)=>
                {
		            ColorPreset _sender = sender as ColorPreset;
		            switch(eChanger)
		            {
		                case EChanger.Model:
                            m_eve.DispatchNodeValue(sender);
                            break;
                        case EChanger.Eve: 
                            Console.WriteLine(_sender.name+" updated gfx to value "+_sender.value);                                                     
                            break;
                    }                                
                };
            // ColorUint32FromColor puts red in the low byte: Color.red becomes r 255, g 0, b 0, a
            // 255, packed as 0xFF0000FF.
            _colorPreset.SetValue(syvelinMathUtility.ColorUint32FromColor(Color.red));
            

            
            // testing a taggings           
            List<string> _tags = new List<string>();
            _tags.Add("light");
            _tags.Add("power");
            _tags.Add("pump");
            
            List<Base> _nodesTags = _scene.GetNodesByTags(_tags);
            Console.WriteLine("Tags Light,Power,Pump");
            for (int i = 0; i < _nodesTags.Count; i++)            
            {
                Console.WriteLine(_nodesTags[i]);
                    // do any job with the nodes
            }   
           
            
            //Actioning an Apparatus by the first child
            List<Tree<Base>> _children = _treeScene.children;            

            // The break at the bottom ends this loop after its first pass, so only the first
            // top-level child is checked, and of that child only its own first child.
            for (int i = 0; i < _children.Count; i++)
            {                
                if (_children[i].children.Count > 0)
                {
                    Base _child = _children[i].children[0].data;
                    if (_child.eType == syvelin.Eden.SceneGraph.EType.Switch)
                    {
                        Switch _switchChild = (_child as Switch);
                            // A button left from an earlier scene is destroyed first, so a rebuild
                            // leaves just one on screen.
                            if (m_button != null) GameObject.Destroy(m_button.item.gameObject);
                            syvelinIGui3dButtonProController oBtn = m_button = syvelinGui3dSystem.Create3dButtonPro().syvelinController;
                            oBtn.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
                            oBtn.toggle = true;
                            oBtn.Update();
                            oBtn.onClickedCallback += (sender)=>
                                {                                     
 								   // The switch follows the toggle: value 1 when the button ends
 								   // up selected, 0 when it does not.
 								   _switchChild.SetValue( !sender.selected ?((byte)0):((byte)1));
                                };                                      
                        _switchChild.onValueChangeCallback = (sender,eChanger)=>
                            {       
 					        	Switch _sender = sender as Switch;
		                        switch(eChanger)
		                        {
		                            case EChanger.Model:
                                        m_eve.DispatchNodeValue(sender);
                                        break;
                                    case EChanger.Eve: 
                                        Console.WriteLine(_sender.name+" updated gfx to value "+_sender.value);                                                     
 										// Updates from the server set the button's selection to
 										// match: value 1 selects it, any other value clears it.
 										oBtn.selected = _sender.value==1?true:false;
                                        break;
                                }
                                
                            };
                    }

                }
                break;
            }
            
            //accessing icons and its image
            for (int i = 0; i < _children.Count; i++)            
            {
                Base _child = _children[i].data;
                // Children without icons are skipped; srcId is used as the key given to
                // CreateTexture2D above, so it matches only when that image had normal data.
                if (_child.icons.Count == 0) continue;
                Icon _icon = _child.icons[0];
                Texture2D _texture = m_resources.GetTexture2D(_icon.srcId);
                Console.WriteLine(_texture.width+"x"+_texture.height);
                
            }            
        }
        catch(Exception _e)
        {
            Console.WriteLine(_e);
        }
    }
}
