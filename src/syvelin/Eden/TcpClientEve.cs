/*
 * Client wraps a TcpClient and turns what it reports into IEdenEvent objects on a queue that the
 * caller drains with DequeueEvent. State changes, incoming frames, send failures and download
 * progress all arrive on that queue. Commands go out through send, which queues an error event
 * instead when the link is not ready or the send fails. A configuration download is tracked by
 * m_downloadFile and m_download under the m_events lock: QueryDownloadConfiguration opens it,
 * on_download appends chunks, and DequeueEvent writes the finished file and closes it. Start
 * stores the credentials that Resume and the reconnect timer reuse.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace syvelin.Eden
{
  public interface IEveCommands
  {
    bool isReady { get; }
    void QueryServerSerial();
    void QueryClientLevel();
    void QueryServerVersion();
    void QueryServerTimeStamp();
    void QueryDbMd5();
    void QueryParameterValue(uint parameterId);
    void QueryDownloadConfiguration(string strFileName, string strClientMd5);
    void SendParameterValueAsByte(uint parameterId, byte value);
    void SendParameterValueAsUint(uint parameterId, uint value);
    void SendParameterValueAsFloat(uint parameterId, float value);
    void SendParameterValueAsString(uint parameterId, string value);
    void SendParameterValueAsArray(uint parameterId, byte[] value);
  }
}

// TcpClientEve is a namespace (callers write `using syvelin.Eden.TcpClientEve;`); the client class is TcpClientEve.Client.
namespace syvelin.Eden.TcpClientEve
{
  public interface IDownloadConfiguration
  {
    string  fileName      { get; }
    float   percentage    { get; }
    bool    isEnd         { get; }
    EError  error         { get; }
    string  errorInfo     { get; }
    string  clientMd5File { get; }
  }

  public class DownloadConfiguration : IDownloadConfiguration
  {
    public string  fileName      { get; set; }
    public float   percentage    { get; set; }
    public bool    isEnd         { get; set; }
    public EError  error         { get; set; }
    public string  errorInfo     { get; set; }
    public string  clientMd5File { get; set; }
    /// <summary>
    /// Set only on the final event of a complete download; DequeueEvent writes it to fileName.
    /// </summary>
    internal byte[] file;
  }

  public class Client : IEveCommands
  {
    readonly Queue<IEdenEvent>  m_events      = new Queue<IEdenEvent>();
    readonly TcpClient          m_client;
    readonly bool               m_reconnect;
    System.Threading.Timer      m_retry       = null;
    volatile bool               m_paused      = false;
    volatile bool               m_started     = false;
    string                      m_host, m_user, m_password;
    ushort                      m_port;
    string                      m_downloadFile= null;
    System.IO.MemoryStream      m_download    = null;

    /// <summary>
    /// bReconnect turns on the timed reopen after a lost connection; bKeepAlive goes to the
    /// TcpClient.
    /// </summary>
    public Client(bool bReconnect, bool bKeepAlive)
    {
      m_reconnect = bReconnect;
      m_client    = new TcpClient(bKeepAlive);
      m_client.onStateCallback = on_state;
      m_client.onFrameCallback = on_frame;
    }

    public TcpClient  commandClient { get { return m_client; } }
    public bool       isReady       { get { return !m_paused && m_client.state == TcpClient.EState.Opened; } }

    public void Start(string strHost, ushort usPort, string strUser, string strPassword)
    {
      // Stop comes first, so any open connection, pending retry and running download are dropped
      // before the new target is stored.
      Stop();
      m_host = strHost; m_port = usPort; m_user = strUser; m_password = strPassword;
      m_started = true;
      m_paused  = false;
      m_client.Open(m_host, m_port, m_user, m_password, EdenLogicProtocol.name);
    }
    public void Stop()
    {
      // Cleared before the retry is cancelled, so a timer callback already running sees the client
      // stopped and does not reopen.
      m_started = false;
      cancel_retry();
      m_client.Close();
      lock(m_events) { m_downloadFile = null; m_download = null; }
    }
    public void Pause()
    {
      if(!m_started || m_paused) return;
      m_paused = true;
      cancel_retry();
      m_client.Close();
    }
    public void Resume()
    {
      if(!m_started || !m_paused) return;
      m_paused = false;
      m_client.Open(m_host, m_port, m_user, m_password, EdenLogicProtocol.name);
    }
    // a finished download is written and ends when its event is taken, so a query made before then still sees it running
    public IEdenEvent DequeueEvent()
    {
      lock(m_events)
      {
        IEdenEvent iEvent = m_events.Count > 0 ? m_events.Dequeue() : null;
        DownloadConfiguration info = iEvent != null && iEvent.eventDownloadConfiguration != null ? iEvent.eventDownloadConfiguration.downloadData as DownloadConfiguration : null;
        // Only a final download event acts here. A failed one has no file, so nothing is written,
        // but the state is still cleared and the same file can be queried again. The name check
        // keeps a newer download of another file running.
        if(info != null && info.isEnd)
        {
          if(info.file != null) System.IO.File.WriteAllBytes(info.fileName, info.file);
          if(m_downloadFile == info.fileName) { m_downloadFile = null; m_download = null; }
        }
        return iEvent;
      }
    }
    public void DeleteAllEvents()
    {
      lock(m_events) { m_events.Clear(); }
    }

    public void QueryServerSerial()                   { query(EdenLogicProtocol.ServerSerial); }
    public void QueryClientLevel()                    { query(EdenLogicProtocol.ClientLevel); }
    public void QueryServerVersion()                  { query(EdenLogicProtocol.ServerVersion); }
    public void QueryServerTimeStamp()                { query(EdenLogicProtocol.ServerTimeStamp); }
    public void QueryDbMd5()                          { query(EdenLogicProtocol.DbMd5); }
    public void QueryParameterValue(uint parameterId) { query(parameterId); }
    public void QueryDownloadConfiguration(string strFileName, string strClientMd5)
    {
      lock(m_events)
      {
        // A repeat query for a file already downloading sends nothing; a different name replaces
        // the buffer, so further chunks go into the new one.
        if(m_downloadFile == strFileName) return;
        m_downloadFile = strFileName;
        m_download     = new System.IO.MemoryStream();
      }
      // Only the client MD5 is sent, with null sent as empty; the file name stays local and is
      // where the result is written. On failure send has already queued an error, and the state is
      // cleared so the query can be retried.
      if(!send(Frame.FromString(EdenLogicProtocol.DownloadConfiguration, EProtocolDataFrameScope.Query, strClientMd5 ?? string.Empty)))
      {
        lock(m_events) { m_downloadFile = null; m_download = null; }
      }
    }
    public void SendParameterValueAsByte(uint parameterId, byte value)     { send(Frame.FromByte(parameterId, EProtocolDataFrameScope.Set, value)); }
    public void SendParameterValueAsUint(uint parameterId, uint value)     { send(Frame.FromUInt(parameterId, EProtocolDataFrameScope.Set, value)); }
    public void SendParameterValueAsFloat(uint parameterId, float value)   { send(Frame.FromFloat(parameterId, EProtocolDataFrameScope.Set, value)); }
    public void SendParameterValueAsString(uint parameterId, string value) { send(Frame.FromString(parameterId, EProtocolDataFrameScope.Set, value)); }
    public void SendParameterValueAsArray(uint parameterId, byte[] value)  { send(new Frame(parameterId, EProtocolDataFrameScope.Set, EProtocolDataFrameType.Array, value)); }

    void query(uint parameterId)
    {
      send(new Frame(parameterId, EProtocolDataFrameScope.Query, EProtocolDataFrameType.None, null));
    }
    bool send(IFrame iFrame)
    {
      // Returns false and queues an error naming the parameter when the client is not ready or
      // when TcpClient.Send reports failure.
      if(isReady && m_client.Send(iFrame)) return true;
      enqueue(EdenEvent.CreateError(EError.Failed, "Not sent (not connected): " + iFrame.parameterID));
      return false;
    }
    void enqueue(IEdenEvent iEvent)
    {
      lock(m_events) { m_events.Enqueue(iEvent); }
    }
    void cancel_retry()
    {
      // Disposing the timer stops a future firing; a callback already running is held back by its
      // own m_started and m_paused check.
      if(m_retry != null) { m_retry.Dispose(); m_retry = null; }
    }

    void on_state(TcpClient sender, TcpClient.EState eState, object info)
    {
      if(eState == TcpClient.EState.ConnectionLost)
      {
        // A lost link ends the download, since chunks must arrive contiguously and cannot resume.
        lock(m_events) { m_downloadFile = null; m_download = null; }
        enqueue(EdenEvent.CreateReconnect());
        if(m_reconnect && m_started && !m_paused)
        {
          // One-shot: it fires once after 3000 ms and rechecks the flags and the state, so a Stop,
          // Pause or reopen in the meantime wins.
          m_retry = new System.Threading.Timer((state) =>
          {
            if(m_started && !m_paused && m_client.state == TcpClient.EState.ConnectionLost) m_client.Open(m_host, m_port, m_user, m_password, EdenLogicProtocol.name);
          }, null, 3000, Timeout.Infinite);
        }
      }
      else
      {
        enqueue(EdenEvent.CreateCompleted(eState, info));
      }
    }
    void on_frame(TcpClient sender, IFrame iFrame)
    {
      if(iFrame.parameterID == EdenLogicProtocol.DownloadConfiguration)
      {
        on_download(iFrame);
      }
      else
      {
        enqueue(EdenEvent.CreateFrame(iFrame));
      }
    }
    void on_download(IFrame iFrame)
    {
      DownloadConfiguration info = new DownloadConfiguration();
      System.IO.MemoryStream  buffer;
      lock(m_events)
      {
        // Copied under the lock so this chunk works on one consistent pair even if the fields
        // change; a chunk with no download open is dropped.
        buffer        = m_download;
        info.fileName = m_downloadFile;
      }
      if(buffer == null) return;

      try
      {
        // An Error-scope frame means the server refused; its text becomes the error info.
        if(iFrame.scope == EProtocolDataFrameScope.Error) throw new syvelinException(EError.Failed, "Download refused: " + iFrame.GetAsString());

        byte[]  data   = iFrame.GetAsArray();
        // Chunk layout: bytes 0-3 hold the total file size, bytes 4-7 the offset of this chunk,
        // and the rest is payload. Both numbers are in the machine byte order, as BitConverter
        // reads them.
        if(data.Length < 8) throw new syvelinException(EError.Failed, "Bad download chunk");
        uint    total  = BitConverter.ToUInt32(data, 0);
        uint    offset = BitConverter.ToUInt32(data, 4);
        // The offset must equal the bytes received so far, so gaps and repeats end the download.
        if(offset != buffer.Length) throw new syvelinException(EError.Failed, "Download chunk out of order");
        buffer.Write(data, 8, data.Length - 8);

        // Example: total 10000 and a first chunk of 4000 bytes at offset 0 give 0.4. A second
        // chunk of 6000 bytes at offset 4000 gives 1.0 and reaches total, producing the final
        // event with the file and its MD5. Total 0 gives 1 and ends at once.
        info.percentage = total == 0 ? 1f : (float)buffer.Length / total;
        info.error      = EError.None;
        if(buffer.Length >= total)
        {
          info.file          = buffer.ToArray();
          info.clientMd5File = Md5(info.file);
          info.isEnd         = true;
        }
      }
      catch(Exception e)
      {
        info.isEnd     = true;
        info.error     = EError.Failed;
        info.errorInfo = e.Message;
      }

      enqueue(EdenEvent.CreateDownload(info));
    }

    public static string Md5(byte[] data)
    {
      // Lowercase hexadecimal MD5, 32 characters, for comparing with the server's value.
      return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(data)).ToLowerInvariant();
    }
  }
}
