/*
 * Wraps an Eden TCP client so a Unity scene can connect to a server, keep a local copy of its
 * configuration database, and exchange parameter values with scene-graph nodes. Init must run
 * first to supply the MonoBehaviour and create the logic controller. Start then loads saved
 * address data and opens the connection, and Update is called repeatedly to pump queued client
 * events into the process_* handlers. Those handlers learn the server serial and database MD5,
 * download and install the database when needed, parse it into m_sceneGraph, and push incoming
 * frames into the matching nodes. When a connection fails, the client alternates between the
 * stored local and remote addresses, and Term tears everything down last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace syvelin.Unity
{
  /// <summary>
  /// Every public operation catches its own exceptions and reports them through onError instead of
  /// letting them reach the caller.
  /// </summary>
  public class EveClientController : IEveClientController
  {
    MonoBehaviour             m_mono              = null;
    /// <summary>
    /// Created when the field is initialized, so commands and Update work before Init; Term sets it
    /// to null, after which the instance cannot be started again.
    /// </summary>
    Eden.TcpClientEve.Client  m_eve               = new Eden.TcpClientEve.Client(true, true);
    /// <summary>
    /// Stays null until Init; the default branch of process_frame and Term both dereference it, so
    /// Init must come first.
    /// </summary>
    Eden.EdenLogicController  m_logic             = null;
    /// <summary>
    /// Rebuilt from the local .eden file by Parse in onSceneReady and onDbChanged, and emptied by
    /// Stop through Destroy.
    /// </summary>
    Eden.SceneGraph.Graph     m_sceneGraph        = new Eden.SceneGraph.Graph();
    /// <summary>
    /// Holds the one-shot delayed reconnect armed by onTryOtherAddress; Stop disarms and disposes
    /// it.
    /// </summary>
    System.Threading.Timer    m_timer             = null;
    /// <summary>
    /// Gates every automatic database download and the onSceneReady call in onServerDbMd5Changed;
    /// init_members does not reset it.
    /// </summary>
    bool                      m_syncDb            = true;
    /// <summary>
    /// Upper bound on events handled per Update call; the remaining events wait for the next call.
    /// </summary>
    ushort                    m_maxFramesPerUpdate= 5;
    /// <summary>
    /// Also the key under which Start loads, and onJalrovexServerData saves, the login resolve
    /// record.
    /// </summary>
    string                    m_connectionName    = "Connection Name";
    string                    m_hostAddress       = string.Empty;
    string                    m_userName          = string.Empty;
    string                    m_userPassword      = string.Empty;
    /// <summary>
    /// The local and remote addresses are the two hosts onTryOtherAddress alternates between; both
    /// must be non-empty for it to act.
    /// </summary>
    string                    m_localAddress      = string.Empty;
    string                    m_remoteAddress     = string.Empty;
    string                    m_licenseID         = string.Empty;
    string                    m_serverSerial      = string.Empty;
    string                    m_serverVersion     = string.Empty;
    string                    m_serverTimeStamp   = string.Empty;
    /// <summary>
    /// Set from DbMd5 response frames; a change in this value drives onServerDbMd5Changed.
    /// </summary>
    string                    m_serverDbMd5       = string.Empty;
    /// <summary>
    /// MD5 of the installed local database, sent with each download request and compared with
    /// m_serverDbMd5 before a download is installed.
    /// </summary>
    string                    m_clientDbMd5       = string.Empty;
    /// <summary>
    /// Filled in Start and used by working_file as the directory for the .eden and .tmp files.
    /// </summary>
    string                    m_clientWorkingDirectory = string.Empty;
    EPriorityLevel            m_clientPriority    = EPriorityLevel.Level_UnKnown;

    /// <summary>
    /// Each of these four callbacks is invoked only when non-null, so unset callbacks make the
    /// matching notifications silent.
    /// </summary>
    PtrEveClientInfo          m_onInfoCallback;
    PtrEveClientInfo          m_onErrorCallback;
    PtrEveClientSceneLoading  m_onSceneLoadingCallback;
    PtrEveClientScene         m_onSceneReadyCallback;

    public delegate void PrtOnJalrovexServerData(string strLicenseId, string strLocalAddress, string strRemoteAddress);

    /// <summary>
    /// Argument bundle handed to the "co_server_data" coroutine: the lookup URL, the serial to look
    /// up, and the delegate that receives the result.
    /// </summary>
    public class JalrovexServerData
    {
      public PrtOnJalrovexServerData  onJalrovexServerDataCallback;
      public string                 url           = string.Empty;
      public string                 serverSerial  = string.Empty;
    }

    /// <summary>
    /// Does no setup; the MonoBehaviour and logic controller arrive through Init.
    /// </summary>
    public EveClientController() : base()
    {
    }
    /// <summary>
    /// Restores the connection-specific fields to their initial values, but leaves m_syncDb, the
    /// callbacks, m_mono, m_logic, m_eve and m_sceneGraph untouched. Because Stop calls it, every
    /// Start begins without the previous server's serial or MD5 values.
    /// </summary>
    void init_members()
    {
      m_maxFramesPerUpdate        = 5;
      m_connectionName            = "Connection Name";
      m_hostAddress               = string.Empty;
      m_userName                  = string.Empty;
      m_userPassword              = string.Empty;
      m_localAddress              = string.Empty;
      m_remoteAddress             = string.Empty;
      m_licenseID                 = string.Empty;
      m_serverSerial              = string.Empty;
      m_serverVersion             = string.Empty;
      m_serverTimeStamp           = string.Empty;
      m_serverDbMd5               = string.Empty;
      m_clientPriority            = EPriorityLevel.Level_UnKnown;
      m_clientDbMd5               = string.Empty;
      m_clientWorkingDirectory    = string.Empty;
    }

    //
    // IEveClientController
    //
    public Eden.IEveCommands                commands                { get { return m_eve;         } }
    /// <summary>
    /// Returns null until Init has run.
    /// </summary>
    public Eden.IEdenLogicController        logic                   { get { return m_logic;       } }
    /// <summary>
    /// Root node of the parsed scene tree; its data is expected to be an Eden.SceneGraph.Scene
    /// whose components map parameter-id strings to nodes.
    /// </summary>
    public Tree<Eden.SceneGraph.Base>       scene                   { get { return m_sceneGraph.root; } }
    public bool                             syncDb                  { get { return m_syncDb; } set { m_syncDb = value; } }
    public ushort                           maxFramesPerUpdate      { get { return m_maxFramesPerUpdate; } }
    public string                           connectionName          { get { return m_connectionName; } }
    /// <summary>
    /// Fixed lookup endpoint copied into JalrovexServerData.url by GetJalrovexServerData.
    /// </summary>
    public string                           urlServer               { get { return "http://www.jalrovex.example/info/eve.php"; } }
    /// <summary>
    /// Path of the installed database, built from the server serial; it throws through working_file
    /// when the serial cannot form a file name.
    /// </summary>
    public string                           localDb                 { get { return working_file(".eden"); } }
    //
    public string                           logicName               { get { return Eden.EdenLogicProtocol.name;        } }
    public string                           hostAddress             { get { return m_hostAddress;   } }
    public string                           userName                { get { return m_userName;      } }
    public string                           userPassword            { get { return m_userPassword;  } }
    public string                           localAddress            { get { return m_localAddress;  } }
    public string                           remoteAddress           { get { return m_remoteAddress; } }
    /// <summary>
    /// Host of the client's command connection, which onTryOtherAddress compares with the stored
    /// addresses to pick the next host.
    /// </summary>
    public string                           currentAddress          { get { return m_eve.commandClient.host; } }
    public string                           licenseID               { get { return m_licenseID; } }
    public bool                             isReady                 { get { return m_eve.isReady;   } }
    public string                           serverSerial            { get { return m_serverSerial; }    }
    public string                           serverVersion           { get { return m_serverVersion; }   }
    public string                           serverTimeStamp         { get { return m_serverTimeStamp; } }
    public string                           serverDbMd5             { get { return m_serverDbMd5; } }
    public string                           clientDbMd5             { get { return m_clientDbMd5; } }
    public string                           clientWorkingDirectory  { get { return m_clientWorkingDirectory; } }
    public EPriorityLevel                   clientPriority          { get { return m_clientPriority; } }
    //
    public PtrEveClientInfo                 onInfoCallback          { get { return m_onInfoCallback;          } set { m_onInfoCallback          = value;  }  }
    public PtrEveClientInfo                 onErrorCallback         { get { return m_onErrorCallback;         } set { m_onErrorCallback         = value;  }  }
    public PtrEveClientSceneLoading         onSceneLoadingCallback  { get { return m_onSceneLoadingCallback;  } set { m_onSceneLoadingCallback  = value; }  }
    public PtrEveClientScene                onSceneReadyCallback    { get { return m_onSceneReadyCallback;    } set { m_onSceneReadyCallback    = value; }  }

    /// <summary>
    /// Does nothing unless the serial is non-empty and Init has supplied a MonoBehaviour. Unity's
    /// StartCoroutine(string, object) runs the method named "co_server_data" on that behaviour with
    /// serverData as its argument. Its result is expected to come back through
    /// onJalrovexServerData, assigned on serverData.
    /// </summary>
    public void GetJalrovexServerData(string strServerSerial)
    {
      try
      {
        if(!string.IsNullOrEmpty(strServerSerial) && m_mono != null)
        {
          JalrovexServerData serverData           = new JalrovexServerData();
          serverData.url                        = urlServer;
          serverData.serverSerial               = strServerSerial;
          serverData.onJalrovexServerDataCallback = this.onJalrovexServerData;

          // Stops every coroutine on that behaviour, not only an earlier lookup, so at most one
          // lookup started here is running at a time.
          m_mono.StopAllCoroutines();
          m_mono.StartCoroutine("co_server_data", serverData);
        }
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Requests the current value of every parameter bound in the scene. A component key is queried
    /// only if it parses as a uint; for keys "12" and "lamp", only 12 is queried. When the client
    /// is not ready, the thrown exception is caught below and reported through onError.
    /// </summary>
    public void QueryAllParametersValue()
    {
      try
      {
        if(isReady)
        {
          // If the root data is not a Scene, root becomes null and the foreach throws; the catch
          // below reports that.
          Eden.SceneGraph.Scene       root    = m_sceneGraph.root.data as Eden.SceneGraph.Scene;
          foreach(KeyValuePair<string, List<Eden.SceneGraph.Base>>     component in root.components)
          {
            uint  parameterId = 0;

            if(uint.TryParse(component.Key, out parameterId))
            {
              m_eve.QueryParameterValue(parameterId);
            }
          }
        }
        else
        {
          throw new syvelinException(EError.Failed, "System is not ready");
        }
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Same as QueryAllParametersValue, but for the given ids; entries that do not parse as uint
    /// are skipped without error, and a null list ends up in onError.
    /// </summary>
    public void QueryParametesValue(List<string> aUid)
    {
      try
      {
        if(isReady)
        {
          for(int i=0; i<aUid.Count; i++)
          {
            uint  parameterId = 0;

            if(uint.TryParse(aUid[i], out parameterId))
            {
              m_eve.QueryParameterValue(parameterId);
            }
          }
        }
        else
        {
          throw new syvelinException(EError.Failed, "System is not ready");
        }
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Sends a node's current value to the parameter named by its reference, choosing the wire form
    /// by node type. Switch, Pulse, Lock, Shutter, Combo and Scenario send a byte. Slider, Tuner
    /// and Thermostat send a float, RGBLight and ColorPreset send a uint, and TimedThermostat sends
    /// a byte array. When a reference does not parse as uint, nothing is sent and no error is
    /// raised.
    /// </summary>
    public void DispatchNodeValue(Eden.SceneGraph.Base oNode)
    {
      try
      {
        switch(oNode.eType)
        {
          case Eden.SceneGraph.EType.Switch:
          {
            Eden.SceneGraph.Switch      node = oNode as Eden.SceneGraph.Switch;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, node.value);
            }

          }break;


          case Eden.SceneGraph.EType.Pulse:
          {
            Eden.SceneGraph.Pulse       node = oNode as Eden.SceneGraph.Pulse;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Lock:
          {
            Eden.SceneGraph.Lock        node = oNode as Eden.SceneGraph.Lock;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Shutter:
          {
            Eden.SceneGraph.Shutter     node = oNode as Eden.SceneGraph.Shutter;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              // Shutter's value needs an explicit cast to byte, unlike the other byte-sized nodes.
              m_eve.SendParameterValueAsByte(parameterId, (byte)(node.value));
            }
          }break;


          case Eden.SceneGraph.EType.Combo:
          {
            Eden.SceneGraph.Combo       node = oNode as Eden.SceneGraph.Combo;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Slider:
          {
            Eden.SceneGraph.Slider      node = oNode as Eden.SceneGraph.Slider;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsFloat(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Tuner:
          {
            Eden.SceneGraph.Tuner       node = oNode as Eden.SceneGraph.Tuner;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsFloat(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Thermostat:
          {
            Eden.SceneGraph.Thermostat  node = oNode as Eden.SceneGraph.Thermostat;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsFloat(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.TimedThermostat:
          {
            Eden.SceneGraph.TimedThermostat  node = oNode as Eden.SceneGraph.TimedThermostat;
            uint                             parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              // Buffer layout: the mode byte at index 0, then 672 bytes copied from temperatures
              // starting at index 1. BlockCopy counts bytes, not elements, and throws if
              // temperatures holds fewer than 672 bytes; onError receives that exception.
              byte[]    value = new byte[673]; // 1 + 672
              value[0] = node.mode;
              System.Buffer.BlockCopy(node.temperatures, 0, value, 1, 672);

              m_eve.SendParameterValueAsArray(parameterId, value);
            }
          }break;


          case Eden.SceneGraph.EType.Scenario:
          {
            Eden.SceneGraph.Scenario    node = oNode as Eden.SceneGraph.Scenario;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.RGBLight:
          {
            Eden.SceneGraph.RGBLight    node = oNode as Eden.SceneGraph.RGBLight;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsUint(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.ColorPreset:
          {
            Eden.SceneGraph.ColorPreset node = oNode as Eden.SceneGraph.ColorPreset;
            uint                        parameterId = 0;

            if(uint.TryParse(node.reference, out parameterId))
            {
              m_eve.SendParameterValueAsUint(parameterId, node.value);
            }
          }break;


          case Eden.SceneGraph.EType.Seeker:
          {
            Eden.SceneGraph.Seeker      node = oNode as Eden.SceneGraph.Seeker;
            uint                        parameterId = 0;
            string                      uid = string.Empty;
            byte                        playPause = 0;

            // Targets the neighbouring node's reference, not the Seeker's own: Prev values use
            // node.prev, Next values use node.next, and Play sends 1 while Stop sends 0. For any
            // other value uid stays empty, TryParse fails, and nothing is sent.
            switch(node.value)
            {
              case Eden.SceneGraph.ESeekerValue.PrevPlay: { uid = node.prev.reference; playPause = 1; } break;
              case Eden.SceneGraph.ESeekerValue.PrevStop: { uid = node.prev.reference; playPause = 0; } break;
              case Eden.SceneGraph.ESeekerValue.NextPlay: { uid = node.next.reference; playPause = 1; } break;
              case Eden.SceneGraph.ESeekerValue.NextStop: { uid = node.next.reference; playPause = 0; } break;
            }

            if(uint.TryParse(uid, out parameterId))
            {
              m_eve.SendParameterValueAsByte(parameterId, playPause);
            }
          }break;

          // Any node type not listed above ends in onError through this exception.
          default:    { throw new syvelinException(EError.Failed, "Node " + oNode.eType + " not suppoerted!"); }
        }
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Calling Stop first cancels any earlier connection, lookup and timer and resets all
    /// per-server fields before new values are loaded. Saved license and address data for this
    /// connection name is restored, and a saved serial starts a new web lookup. The connection
    /// itself always goes to strHost; the stored addresses are used only later by
    /// onTryOtherAddress.
    /// </summary>
    public void Start(string  strHost, ushort usPort, string strUserName, string strPassword, string strName = "Connection Name")
    {
      try
      {
        Stop();

        // For example, user name "user1" gives the protocol name "user1@everemote".
        Eden.EdenLogicProtocol.name = strUserName + "@everemote";
        m_clientWorkingDirectory = Globals.DirectoryUserData;
        m_connectionName = strName;

        // Looked up by connection name, the same key onJalrovexServerData uses when saving, so the
        // addresses survive between sessions.
        Storage.Data.Setting.LoginResolve loginResolve = Storage.Data.Setting.LoadLoginResolve(m_connectionName);
        if (loginResolve != null)
        {
          Dictionary<string, object> dicData = fastJSON.JSON.Parse(loginResolve.DATA) as Dictionary<string, object>;
          if (dicData != null)
          {
            if (dicData.ContainsKey("license")) m_licenseID = dicData["license"].ToString();
            if (dicData.ContainsKey("localip")) m_localAddress = dicData["localip"].ToString();
            if (dicData.ContainsKey("remoteip")) m_remoteAddress = dicData["remoteip"].ToString();

            if (dicData.ContainsKey("serial"))
            {
              // Runs before m_eve.Start, so the lookup coroutine is already pending when the
              // connection attempt begins.
              GetJalrovexServerData(dicData["serial"].ToString());
            }

            dicData.Clear();
            dicData = null;
          }
        }

        m_hostAddress       = strHost;
        m_userName          = strUserName;
        m_userPassword      = strPassword;
        // The outcome arrives later as a Completed event handled in Update through
        // process_connection_completed.
        m_eve.Start(m_hostAddress, usPort, m_userName, m_userPassword);
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Order matters: the pending lookup and the delayed reconnect are cancelled first, so neither
    /// can act on the connection after it has been stopped. The scene graph and per-server fields
    /// are cleared last.
    /// </summary>
    public void Stop()
    {
      try
      {
        if(m_mono != null) m_mono.StopAllCoroutines();

        if(m_timer != null)
        {
          // Disarms the timer so it cannot fire before Dispose runs.
          m_timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
          m_timer.Dispose();
          m_timer = null;
        }

        m_eve.Stop();
        m_sceneGraph.Destroy();
        init_members();
      }
      catch(System.Exception e)
      {
        System.Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    public void Pause(bool bPause)
    {
      try
      {
        onPause(bPause);
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Must precede Start and Term: the behaviour is needed for coroutines, and the logic
    /// controller is bound to the m_eve created at field initialization.
    /// </summary>
    public void Init(MonoBehaviour oBehaviour)
    {
      try
      {
        m_mono  = oBehaviour;
        m_logic = new Eden.EdenLogicController(m_eve);
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Meant as the final call; after the references are set to null, Start, Update and the other
    /// operations fail into onError. onPause checks for the null client and does nothing.
    /// </summary>
    public void Term()
    {
      try
      {
        Stop();

        // Discards events still queued after Stop so none of them outlive the logic controller.
        m_eve.DeleteAllEvents();

        m_logic.ClearAllParameters();
        m_logic.ClearAllMessages();

        m_logic     = null;
        m_eve       = null;
        m_sceneGraph= null;
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    /// <summary>
    /// Drains the client's event queue on the caller's thread, handling at most
    /// m_maxFramesPerUpdate events per call. With the default of 5 and 12 queued events, three
    /// calls handle 5, 5 and 2. Events of unknown type are skipped but still count toward the
    /// limit.
    /// </summary>
    public void Update()
    {
      try
      {
        ushort      count = 0;
        Eden.IEdenEvent iEdenEvent = m_eve.DequeueEvent();

        while(iEdenEvent != null)
        {
          switch(iEdenEvent.eType)
          {
            case Eden.EdenEvent.EType.Frame:                { process_frame(iEdenEvent.eventFrame.frame);                                         }break;
            case Eden.EdenEvent.EType.Completed:            { process_connection_completed(iEdenEvent.eventCompleted.eState, iEdenEvent.eventCompleted.data);   }break;
            case Eden.EdenEvent.EType.DownloadConfiguration:{ process_download_db(iEdenEvent.eventDownloadConfiguration.downloadData);             }break;
            case Eden.EdenEvent.EType.Reconnect:            { process_reconnect();                                                                }break;
            case Eden.EdenEvent.EType.Error:                { process_error(iEdenEvent.eventError);                                               }break;
          }

          count++;

          // The check comes after count++, so exactly m_maxFramesPerUpdate events are handled
          // before the loop breaks.
          if(count >= m_maxFramesPerUpdate) break;

          iEdenEvent = m_eve.DequeueEvent();
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    //
    // events offered to scene controller
    //
    void onSceneReady()
    {
      try
      {
        // Parses the .eden file for the current serial, then notifies the scene; an invalid serial
        // makes localDb throw, and that goes to onError.
        m_sceneGraph.Parse(localDb, userName);
        if(m_onSceneReadyCallback != null) m_onSceneReadyCallback(this);
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Same steps as onSceneReady, reached from process_download_db after a new database file has
    /// been installed.
    /// </summary>
    void onDbChanged()
    {
      try
      {
        m_sceneGraph.Parse(localDb, userName);
        if(m_onSceneReadyCallback != null) m_onSceneReadyCallback(this);
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Forwards download progress events; no state is changed here.
    /// </summary>
    void onLoadingDbCallback(Eden.TcpClientEve.IDownloadConfiguration iDonwload)
    {
      if(m_onSceneLoadingCallback != null) m_onSceneLoadingCallback(this, iDonwload);
    }
    /// <summary>
    /// The sink for every catch in this class; with no error callback set, errors appear only on
    /// the Console.
    /// </summary>
    void onError(string strInfo)
    {
      if(m_onErrorCallback != null) m_onErrorCallback(this, strInfo);
    }
    void onInfo(string strInfo)
    {
      if(m_onInfoCallback != null) m_onInfoCallback(this, strInfo);
    }
    /// <summary>
    /// Routes a parameter frame to the scene nodes bound to its id: parameterID 42 becomes key
    /// "42", and every component in that list receives the frame through SetValue. Ids with no
    /// component are only dumped to the Console. This method has no catch of its own, so failures
    /// surface in process_frame's catch.
    /// </summary>
    void onFrameCallback(Eden.IFrame iFrame)
    {
      Eden.SceneGraph.Scene   root    = m_sceneGraph.root.data as Eden.SceneGraph.Scene;
      string                  uid     = iFrame.parameterID.ToString();
      if(root.components.ContainsKey(uid))
      {
        List<Eden.SceneGraph.Base>    aComponents = root.components[uid];
        for(int i=0; i<aComponents.Count; i++)
        {
          aComponents[i].SetValue(iFrame);
        }
      }
      else
      {
        System.Console.WriteLine("Frame:" + iFrame.Dump(32));
      }
    }
    /// <summary>
    /// Resuming first deletes every queued event, so events queued before the resume are never
    /// processed by Update.
    /// </summary>
    void onPause(bool bPause)
    {
      try
      {
        if(m_eve != null)
        {
          if(bPause)
          {
            m_eve.Pause();
          }
          else
          {
            m_eve.DeleteAllEvents();
            m_eve.Resume();
          }
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Receives the lookup result, stores the license and both addresses, and saves them as JSON
    /// under the connection name with the same keys Start reads. If the connection is still not
    /// ready, the newly known addresses are tried at once.
    /// </summary>
    void onJalrovexServerData(string strLicenseId, string strLocalAddress, string strRemoteAddress)
    {
      try
      {
        m_licenseID       = strLicenseId;
        m_localAddress    = strLocalAddress;
        m_remoteAddress   = strRemoteAddress;

        string              strJSON = "{\"serial\":\"" + m_serverSerial + "\",\"license\":\"" + m_licenseID + "\",\"localip\":\"" + m_localAddress + "\",\"remoteip\":\"" + m_remoteAddress + "\"}";

        Storage.Data.Setting.LoginResolve    loginResolve = new Storage.Data.Setting.LoginResolve();
        loginResolve.NAME                    = m_connectionName;
        loginResolve.DATA                    = strJSON;
        Storage.Data.Setting.SaveLoginResolve(loginResolve);

        if(!m_eve.isReady)
        {
          onTryOtherAddress();
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Acts only when both addresses are known. If the current host is the local address, the next
    /// attempt goes to the remote one. If it is the remote address, the next attempt goes to the
    /// local one, and any other host also leads to the local one. Each branch stops the client and
    /// reconnects after one second, reusing the current port and stored credentials.
    /// </summary>
    void onTryOtherAddress()
    {
      try
      {
        if(!string.IsNullOrEmpty(m_localAddress) && !string.IsNullOrEmpty(m_remoteAddress))
        {
          if(currentAddress == m_localAddress)
          {
            onInfo("Try to reach " + m_remoteAddress);
            m_eve.Stop();
            // The single-argument Timer constructor passes the timer itself as state, so the
            // callback disposes its own timer. With due time 1000 ms and an Infinite period it
            // fires once, on a thread-pool thread rather than Unity's main thread.
            m_timer = new System.Threading.Timer((state)=>{ m_eve.Start(m_remoteAddress, m_eve.commandClient.port, m_userName, m_userPassword); ((System.Threading.Timer)state).Dispose(); });
            m_timer.Change(1000, System.Threading.Timeout.Infinite);
          }
          else if(currentAddress == m_remoteAddress)
          {
            onInfo("Try to reach " + m_localAddress);
            m_eve.Stop();
            m_timer = new System.Threading.Timer((state)=>{ m_eve.Start(m_localAddress, m_eve.commandClient.port, m_userName, m_userPassword); ((System.Threading.Timer)state).Dispose(); });
            m_timer.Change(1000, System.Threading.Timeout.Infinite);
          }
          else
          {
            onInfo("Try to reach " + m_localAddress);
            m_eve.Stop();
            m_timer = new System.Threading.Timer((state)=>{ m_eve.Start(m_localAddress, m_eve.commandClient.port, m_userName, m_userPassword); ((System.Threading.Timer)state).Dispose(); });
            m_timer.Change(1000, System.Threading.Timeout.Infinite);
          }
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Reached when a new serial arrives: it starts a fresh web lookup and checks the MD5 stored
    /// for this serial. With no stored record, a download starts when m_syncDb is set. Otherwise
    /// the stored MD5 is adopted as m_clientDbMd5, so later download requests and comparisons use
    /// it.
    /// </summary>
    void onSerialServerChanged()
    {
      try
      {
        GetJalrovexServerData(m_serverSerial);

        Storage.Data.Setting.LocalDbMb5 localMd5 = Storage.Data.Setting.LoadLocalDbMd5(m_serverSerial);
        if(localMd5 == null)
        {
          if(m_syncDb)
          {
            query_download_db();
          }
        }
        else
        {
          if(!m_clientDbMd5.Equals(localMd5.MD5, StringComparison.CurrentCultureIgnoreCase))
          {
            m_clientDbMd5 = localMd5.MD5;
          }
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Decides what to do after the server's MD5 changes, based on the record stored for
    /// m_serverSerial. With no record, the database is downloaded. If the record differs from the
    /// server MD5, it is downloaded again. If they match but the .eden file is missing, it is
    /// downloaded after clearing m_clientDbMd5, and if the file exists the scene is parsed.
    /// </summary>
    void onServerDbMd5Changed()
    {
      try
      {
        // Keyed by m_serverSerial, which query_init_data requests before the MD5.
        Storage.Data.Setting.LocalDbMb5 localMd5 = Storage.Data.Setting.LoadLocalDbMd5(m_serverSerial);
        if(localMd5 == null)
        {
          if(m_syncDb)
          {
            query_download_db();
          }
        }
        else
        {
          if(!m_clientDbMd5.Equals(localMd5.MD5, StringComparison.CurrentCultureIgnoreCase))
          {
            m_clientDbMd5 = localMd5.MD5;
          }

          if(!m_serverDbMd5.Equals(localMd5.MD5, StringComparison.CurrentCultureIgnoreCase))
          {
            if(m_syncDb)
            {
              query_download_db();
            }
          }
          else
          {
            if(!db_exists())
            {
              // Clearing the client MD5 makes it differ from the server MD5, so
              // process_download_db installs the new file; otherwise its equality check would skip
              // the install.
              m_clientDbMd5 = string.Empty;

              if(m_syncDb)
              {
                query_download_db();
              }
            }
            else
            {
              if(m_syncDb) onSceneReady();
            }
          }
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Expects a JSON payload such as {"ready":1,"id":17}, which leads to QueryParameterValue(17).
    /// Payloads without both keys, or with ready other than 1, are ignored, and an id of 0 is
    /// skipped. Non-numeric or negative values make Parse throw, and onError reports it.
    /// </summary>
    void onParameterReady(string data)
    {
      try
      {
        Dictionary<string, object> dicData = fastJSON.JSON.Parse(data) as Dictionary<string, object>;
        if (dicData != null)
        {
          if(dicData.ContainsKey("ready") && dicData.ContainsKey("id") && int.Parse(dicData["ready"].ToString()) == 1)
          {
            uint    parameterId = uint.Parse(dicData["id"].ToString());

            if(parameterId > 0)
            {
              m_eve.QueryParameterValue(parameterId);
            }
          }

          dicData.Clear();
          dicData = null;
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }

    //
    // process messages
    //
    void query_init_data()
    {
      try
      {
        // Requests five server facts; each answer comes back as a Response frame handled in
        // process_frame.
        if(isReady)
        {
          m_eve.QueryServerSerial();
          m_eve.QueryClientLevel();
          m_eve.QueryServerVersion();
          m_eve.QueryServerTimeStamp();
          m_eve.QueryDbMd5();
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    void query_download_db()
    {
      try
      {
        // Downloads go to a .tmp file and are moved onto .eden only when complete, so a partial
        // download never replaces the installed database.
        string strFileName = working_file(".tmp");
        if(Utility.FileExists(strFileName)) Utility.FileDelete(strFileName);

        m_eve.QueryDownloadConfiguration(strFileName, m_clientDbMd5);
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Builds &lt;working directory&gt;&lt;separator&gt;&lt;serial&gt;&lt;extension&gt;, for
    /// example serial "AB12" with ".eden" gives "AB12.eden" in that directory. A serial containing
    /// invalid file-name characters or either directory separator is rejected by throwing, so the
    /// path cannot leave the working directory.
    /// </summary>
    string working_file(string strExtension)
    {
      string fileName = m_serverSerial + strExtension;
      if(fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 ||
         fileName.IndexOf(System.IO.Path.DirectorySeparatorChar) >= 0 ||
         fileName.IndexOf(System.IO.Path.AltDirectorySeparatorChar) >= 0 ||
         fileName != System.IO.Path.GetFileName(fileName))
      {
        throw new syvelinException(EError.Failed, "Invalid server serial");
      }
      return m_clientWorkingDirectory + Globals.DirectorySeparatorChar + fileName;
    }
    /// <summary>
    /// Any failure, including an invalid serial, counts as no file and is written only to the
    /// Console, not to onError.
    /// </summary>
    bool db_exists()
    {
      bool  bRes = false;

      try
      {
        string strFileName = working_file(".eden");
        bRes = Utility.FileExists(strFileName);
      }
      catch(System.Exception e)
      {
        bRes = false;
        Console.WriteLine(e.ToString());
      }

      return bRes;
    }
    /// <summary>
    /// Opened starts the initial queries. MaxClientsReached and AuthenticationFailed are only
    /// reported, with no switch of address. CanNotReachTheHost and every other state are reported
    /// and followed by an attempt on the other stored address.
    /// </summary>
    void process_connection_completed(Eden.TcpClient.EState eState, object info)
    {
      try
      {
        switch(eState)
        {
          case Eden.TcpClient.EState.Opened:                { query_init_data();              }break;
          case Eden.TcpClient.EState.MaxClientsReached:
          case Eden.TcpClient.EState.AuthenticationFailed:  { onError(eState + "," + info);   }break;
          case Eden.TcpClient.EState.CanNotReachTheHost:
          default:
          {
            onError(eState + "," + info);
            onTryOtherAddress();
          }break;
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// A reconnect request from the client is handled the same way as a failed connection: by
    /// switching between the stored addresses.
    /// </summary>
    void process_reconnect()
    {
      try
      {
        onTryOtherAddress();
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Protocol-level parameter ids are handled here, and every other id goes to the logic
    /// controller and then to the scene nodes. For the server facts, only Response-scope frames are
    /// accepted, while ParameterReady and DbChanged are accepted in any scope.
    /// </summary>
    void process_frame(Eden.IFrame iFrame)
    {
      try
      {
        uint parameterId = iFrame.parameterID;
        switch(parameterId)
          {
            // Server Serial
            case Eden.EdenLogicProtocol.ServerSerial:
              {
                if(iFrame.scope == EProtocolDataFrameScope.Response)
                {
                  string    strSerial = iFrame.GetAsString();
                  // Reacts only to a changed serial, so repeated identical responses do not start
                  // new lookups or MD5 checks.
                  if(strSerial != m_serverSerial)
                  {
                    m_serverSerial = strSerial;
                    onSerialServerChanged();
                  }
                }
              }break;

            // Server priority
            case Eden.EdenLogicProtocol.ClientLevel:
              {
                if(iFrame.scope == EProtocolDataFrameScope.Response)
                {
                  m_clientPriority = (EPriorityLevel)iFrame.GetAsUChar();
                }
              }break;

            // Parameter ready
            case Eden.EdenLogicProtocol.ParameterReady:
              {
                onParameterReady(iFrame.GetAsString());
              }break;

            // Server document md5
            case Eden.EdenLogicProtocol.DbMd5:
              {
                if(iFrame.scope == EProtocolDataFrameScope.Response)
                {
                  string    strMd5 = iFrame.GetAsString();
                  // Reacts only to a changed value, so a repeated MD5 does not trigger another
                  // download decision.
                  if(strMd5 != m_serverDbMd5)
                  {
                    m_serverDbMd5 = strMd5;
                    onServerDbMd5Changed();
                  }
                }
              }break;

            case Eden.EdenLogicProtocol.DbChanged:
              {
                // Asks for the MD5 again; the answer passes through the DbMd5 case above, which
                // acts only if the value differs.
                m_eve.QueryDbMd5();
              }break;

            // Server timer stamp
            case Eden.EdenLogicProtocol.ServerTimeStamp:
              {
                if(iFrame.scope == EProtocolDataFrameScope.Response)
                {
                  m_serverTimeStamp = iFrame.GetAsString();
                }
              }break;

            // Server version
            case Eden.EdenLogicProtocol.ServerVersion:
              {
                if(iFrame.scope == EProtocolDataFrameScope.Response)
                {
                  m_serverVersion = iFrame.GetAsString();
                }
              }break;

            default:
              {
                m_logic.Parse(iFrame);
                onFrameCallback(iFrame);
              }break;
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Progress events are forwarded until isEnd. A download that ends without error is installed
    /// only when the client MD5 still differs from the server MD5. Installing deletes the old
    /// .eden, moves the .tmp file onto it, and stores the downloaded file's MD5 under the current
    /// serial. The in-memory client MD5 then becomes the server MD5, and the scene is reparsed.
    /// </summary>
    void process_download_db(Eden.TcpClientEve.IDownloadConfiguration iDonwload)
    {
      try
      {
        if(iDonwload.isEnd)
        {
          if(iDonwload.error == EError.None)
          {
            if(!m_clientDbMd5.Equals(m_serverDbMd5, StringComparison.CurrentCultureIgnoreCase))
            {
              string strFileName = working_file(".eden");
              string strTmpFileName = working_file(".tmp");

              if(Utility.FileExists(strFileName))
              {
                Utility.FileDelete(strFileName);
              }

              Utility.FileMove(strTmpFileName, strFileName);

              Storage.Data.Setting.LocalDbMb5 localMd5 = new Storage.Data.Setting.LocalDbMb5();
              localMd5.MD5    = iDonwload.clientMd5File;
              localMd5.SERVER = m_serverSerial;
              Storage.Data.Setting.SaveLocalDbMd5(localMd5);

              // Set after the stored record is saved, so a later matching server MD5 counts as
              // current and does not start another download.
              m_clientDbMd5 = m_serverDbMd5;
              onDbChanged();
            }
          }
          else
          {
            // error
            onError(iDonwload.errorInfo);
          }
        }
        else
        {
          onLoadingDbCallback(iDonwload);
        }
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
    /// <summary>
    /// Passes client error events to the same error callback used by all the catches.
    /// </summary>
    void process_error(Eden.EdenEventError eventError)
    {
      try
      {
        onError(eventError.ToString());
      }
      catch(System.Exception e)
      {
        Console.WriteLine(e.ToString());
        onError(e.ToString());
      }
    }
  }
}
