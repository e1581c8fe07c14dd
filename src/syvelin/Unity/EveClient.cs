/*
 * Unity component that owns an EveClientController, passes Awake, Update, OnDestroy and
 * application pause on to it, and hands it out through syvelinController. It also holds
 * co_server_data, a coroutine that fetches licence and address data for a server serial and
 * returns them through a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace syvelin.Unity
{
  public class EveClient : MonoBehaviour
  {
    EveClientController _controller = new EveClientController();
    public IEveClientController syvelinController { get { return _controller; } }

    void Awake()
    {
      // Skips Unity's OnGUI layout pass for this component.
      useGUILayout = false;
      _controller.Init(this);
    }
    void Update()
    {
      _controller.Update();
    }
    void OnDestroy()
    {
      _controller.Term();
    }
    void OnApplicationPause(bool bPause)
    {
      _controller.Pause(bPause);
    }

    // Asks the licence server about the controller's serial; when it is not reachable, logs and goes on.
    IEnumerator co_server_data(object oData)
    {
      EveClientController.JalrovexServerData serverData = oData as EveClientController.JalrovexServerData;
      // Ends at once when the argument is not JalrovexServerData.
      if(serverData == null) yield break;

      // The serial is URL-escaped, and the loop polls once per frame until the request finishes.
      WWW www = new WWW(serverData.url + "?serial=" + WWW.EscapeURL(serverData.serverSerial));
      while(!www.isDone) yield return null;

      if(!string.IsNullOrEmpty(www.error))
      {
        Console.WriteLine("Server data not available: " + www.error);
        yield break;
      }
      try
      {
        Dictionary<string, object> dicData = fastJSON.JSON.Parse(www.text) as Dictionary<string, object>;
        // license is required; localip and remoteip are optional and become empty strings when
        // absent.
        if(dicData == null || !dicData.ContainsKey("license")) throw new syvelinException(EError.Failed, "Bad server data: " + www.text);
        string local  = dicData.ContainsKey("localip")  ? dicData["localip"].ToString()  : string.Empty;
        string remote = dicData.ContainsKey("remoteip") ? dicData["remoteip"].ToString() : string.Empty;
        if(serverData.onJalrovexServerDataCallback != null) serverData.onJalrovexServerDataCallback(dicData["license"].ToString(), local, remote);
      }
      catch(System.Exception e)
      {
        Console.WriteLine("Server data not available: " + e.Message);
      }
    }
  }
}
