/*
 * Wraps one client-side event as a type tag plus a payload object, built only through the static
 * Create methods. Each typed getter casts the payload with as, so it returns null unless the tag
 * matches. Reconnect carries no payload, so every getter returns null for it. IEdenEvent exposes
 * the same read-only view.
 */
using System;

namespace syvelin.Eden
{
  public interface IEdenEvent
  {
    EdenEvent.EType                 eType                       { get; }
    EdenEventFrame                  eventFrame                  { get; }
    EdenEventCompleted              eventCompleted              { get; }
    EdenEventDownloadConfiguration  eventDownloadConfiguration  { get; }
    EdenEventError                  eventError                  { get; }
  }

  public class EdenEventFrame                 { public IFrame frame; }
  /// <summary>
  /// eState is the connection state reported with the completion; data is passed through untouched.
  /// </summary>
  public class EdenEventCompleted             { public TcpClient.EState eState; public object data; }
  public class EdenEventDownloadConfiguration { public TcpClientEve.IDownloadConfiguration downloadData; }
  public class EdenEventError
  {
    public EError error;
    public string info;
    /// <summary>
    /// Joins the error value and the info text with a comma.
    /// </summary>
    public override string ToString() { return error + "," + info; }
  }

  public class EdenEvent : IEdenEvent
  {
    public enum EType { Frame, Completed, DownloadConfiguration, Reconnect, Error }

    EType   m_eType;
    object  m_data;

    /// <summary>
    /// The constructor is private, so the tag and the payload class always match as the factories
    /// below pair them.
    /// </summary>
    EdenEvent(EType eType, object data) { m_eType = eType; m_data = data; }

    public static EdenEvent CreateFrame(IFrame iFrame)                                       { return new EdenEvent(EType.Frame, new EdenEventFrame { frame = iFrame }); }
    public static EdenEvent CreateCompleted(TcpClient.EState eState, object data)            { return new EdenEvent(EType.Completed, new EdenEventCompleted { eState = eState, data = data }); }
    public static EdenEvent CreateDownload(TcpClientEve.IDownloadConfiguration iDownload)    { return new EdenEvent(EType.DownloadConfiguration, new EdenEventDownloadConfiguration { downloadData = iDownload }); }
    public static EdenEvent CreateReconnect()                                                { return new EdenEvent(EType.Reconnect, null); }
    public static EdenEvent CreateError(EError eError, string strInfo)                       { return new EdenEvent(EType.Error, new EdenEventError { error = eError, info = strInfo }); }

    public EType                          eType                       { get { return m_eType; } }
    /// <summary>
    /// Gives null when m_data is another payload class, e.g. eventFrame on a Completed event or any
    /// getter on a Reconnect event.
    /// </summary>
    public EdenEventFrame                 eventFrame                  { get { return m_data as EdenEventFrame; } }
    public EdenEventCompleted             eventCompleted              { get { return m_data as EdenEventCompleted; } }
    public EdenEventDownloadConfiguration eventDownloadConfiguration  { get { return m_data as EdenEventDownloadConfiguration; } }
    public EdenEventError                 eventError                  { get { return m_data as EdenEventError; } }
  }
}
