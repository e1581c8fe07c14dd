/*
 * Declares the client priority levels, the callback types and the interface through which
 * EveClient's controller is used. That interface gives access to the Eden commands, logic and
 * scene tree, connection and server details, four callbacks, and the Start, Stop and Pause
 * lifecycle. IEveSceneController is a separate Init and Term pair taking a MonoBehaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace syvelin
{
  public enum EPriorityLevel : byte { Level_UnKnown = 0, Level_Guest = 1, Level_User = 2, Level_Installer = 3, Level_Admin = 4 }
}

namespace syvelin.Unity
{
  public delegate void PtrEveClientInfo(IEveClientController sender, string strInfo);
  public delegate void PtrEveClientScene(IEveClientController sender);
  /// <summary>
  /// Receives a download's progress view: percentage, end flag, error and client MD5.
  /// </summary>
  public delegate void PtrEveClientSceneLoading(IEveClientController sender, Eden.TcpClientEve.IDownloadConfiguration iDownload);

  public interface IEveClientController
  {
    /// <summary>
    /// The Eden command interface, so callers can query and set parameters directly.
    /// </summary>
    Eden.IEveCommands                 commands                { get; }
    Eden.IEdenLogicController         logic                   { get; }
    Tree<Eden.SceneGraph.Base>        scene                   { get; }
    /// <summary>
    /// The only settable value besides the callbacks.
    /// </summary>
    bool                              syncDb                  { get; set; }
    ushort                            maxFramesPerUpdate      { get; }
    string                            connectionName          { get; }
    string                            urlServer               { get; }
    string                            localDb                 { get; }
    string                            logicName               { get; }
    string                            hostAddress             { get; }
    string                            userName                { get; }
    string                            userPassword            { get; }
    string                            localAddress            { get; }
    string                            remoteAddress           { get; }
    string                            currentAddress          { get; }
    string                            licenseID               { get; }
    bool                              isReady                 { get; }
    string                            serverSerial            { get; }
    string                            serverVersion           { get; }
    string                            serverTimeStamp         { get; }
    string                            serverDbMd5             { get; }
    string                            clientDbMd5             { get; }
    string                            clientWorkingDirectory  { get; }
    EPriorityLevel                    clientPriority          { get; }
    PtrEveClientInfo                  onInfoCallback          { get; set; }
    PtrEveClientInfo                  onErrorCallback         { get; set; }
    PtrEveClientSceneLoading          onSceneLoadingCallback  { get; set; }
    PtrEveClientScene                 onSceneReadyCallback    { get; set; }

    void GetJalrovexServerData(string strServerSerial);
    void QueryAllParametersValue();
    /// <summary>
    /// Takes UIDs as strings, unlike the numeric parameter ids of IEveCommands.
    /// </summary>
    void QueryParametesValue(List<string> aUid);
    void DispatchNodeValue(Eden.SceneGraph.Base oNode);
    /// <summary>
    /// strName is optional and defaults to Connection Name.
    /// </summary>
    void Start(string strHost, ushort usPort, string strUserName, string strPassword, string strName = "Connection Name");
    void Stop();
    /// <summary>
    /// One method for both directions, with the same bool flag that EveClient passes from
    /// OnApplicationPause.
    /// </summary>
    void Pause(bool bPause);
  }

  public interface IEveSceneController
  {
    void Init(MonoBehaviour oBehaviour);
    void Term();
  }
}
