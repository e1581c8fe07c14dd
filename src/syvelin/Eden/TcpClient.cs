/*
 * Runs one Eden session on a background thread. Open ends any earlier session and starts run. run
 * connects with a timeout, sends the login frame and maps the reply to a state. It then passes
 * each received frame to onFrameCallback until the stream ends. State changes go through
 * set_state, so onStateCallback is raised on the session thread. m_lock guards the socket and
 * stream shared by run, Send and Close. m_closing suppresses error states once Close has begun.
 */
using System;
using System.Threading;

namespace syvelin.Eden
{
  public class TcpClient
  {
    public enum EState { Closed, Connecting, Opened, MaxClientsReached, AuthenticationFailed, CanNotReachTheHost, ConnectionLost }
    public delegate void PtrOnState(TcpClient sender, EState eState, object info);
    public delegate void PtrOnFrame(TcpClient sender, IFrame iFrame);

    readonly object                   m_lock    = new object();
    System.Net.Sockets.TcpClient      m_socket  = null;
    System.Net.Sockets.NetworkStream  m_stream  = null;
    Thread                            m_thread  = null;
    volatile EState                   m_state   = EState.Closed;
    volatile bool                     m_closing = false;
    string                            m_host    = string.Empty;
    ushort                            m_port    = 0;
    bool                              m_keepAlive;

    public PtrOnState onStateCallback;
    public PtrOnFrame onFrameCallback;
    public int        connectTimeout = 3000;

    public TcpClient(bool bKeepAlive)
    {
      m_keepAlive = bKeepAlive;
    }

    public string host  { get { return m_host;  } }
    public ushort port  { get { return m_port;  } }
    public EState state { get { return m_state; } }

    public void Open(string strHost, ushort usPort, string strUser, string strPassword, string strClientName)
    {
      Close();
      m_host    = strHost;
      m_port    = usPort;
      m_closing = false;
      m_state   = EState.Connecting;
      // The login payload is user, password and client name joined by newlines, captured before
      // the thread starts.
      string  login = strUser + "\n" + strPassword + "\n" + strClientName;
      m_thread  = new Thread(() => run(login)) { IsBackground = true, Name = "Eden " + strHost };
      m_thread.Start();
    }
    public void Close()
    {
      // Set before the socket closes, so the read that fails in run is not reported as
      // ConnectionLost.
      m_closing = true;
      lock(m_lock)
      {
        if(m_socket != null) m_socket.Close();
        m_socket = null;
        m_stream = null;
      }
      // The session thread is not joined when Close is called from it, e.g. from a callback,
      // because joining itself would never return; otherwise Close waits up to 2 s.
      if(m_thread != null && m_thread != Thread.CurrentThread) m_thread.Join(2000);
      m_thread = null;
      m_state  = EState.Closed;
    }
    public bool Send(IFrame iFrame)
    {
      byte[] buffer = EdenLogicProtocol.Encode(iFrame);
      lock(m_lock)
      {
        // Fails instead of queueing while connecting or after the session has ended.
        if(m_stream == null || m_state != EState.Opened) return false;
        try
        {
          m_stream.Write(buffer, 0, buffer.Length);
          return true;
        }
        catch(Exception e)
        {
          Console.WriteLine("Eden send: " + e.Message);
          return false;
        }
      }
    }

    void run(string strLogin)
    {
      System.Net.Sockets.TcpClient  socket = new System.Net.Sockets.TcpClient();
      try
      {
        // A connect not finished within connectTimeout ms (3000 by default) counts as unreachable.
        if(!socket.ConnectAsync(m_host, m_port).Wait(connectTimeout) || !socket.Connected) throw new TimeoutException("Connection timeout");
      }
      catch(Exception e)
      {
        socket.Close();
        // The inner exception unwraps the AggregateException from Wait, so the socket's own
        // message is reported.
        if(!m_closing) set_state(EState.CanNotReachTheHost, m_host + ":" + m_port + " " + (e.InnerException ?? e).Message);
        return;
      }

      System.Net.Sockets.NetworkStream stream;
      lock(m_lock)
      {
        // Close may have run during the connect; the new socket is then dropped instead of
        // published.
        if(m_closing) { socket.Close(); return; }
        socket.NoDelay = true;
        if(m_keepAlive) socket.Client.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.KeepAlive, true);
        m_socket = socket;
        m_stream = stream = socket.GetStream();
      }

      try
      {
        byte[] login = EdenLogicProtocol.Encode(Frame.FromString(EdenLogicProtocol.Login, EProtocolDataFrameScope.Query, strLogin));
        stream.Write(login, 0, login.Length);

        Frame reply = EdenLogicProtocol.Read(stream);
        if(reply == null || reply.parameterID != EdenLogicProtocol.Login) throw new System.IO.InvalidDataException("No login reply");
        // A reply byte of 0 opens the session and 2 means too many clients. Any other value is
        // treated as failed authentication. Both failures end the thread, and the finally block
        // closes the socket.
        switch(reply.GetAsUChar())
        {
          case 0:   set_state(EState.Opened, m_host); break;
          case 2:   set_state(EState.MaxClientsReached, m_host); return;
          default:  set_state(EState.AuthenticationFailed, m_host); return;
        }

        // Read returns null on a clean end of stream, which ends the loop; frames are delivered
        // one at a time on this thread.
        Frame frame = EdenLogicProtocol.Read(stream);
        while(frame != null)
        {
          if(onFrameCallback != null) onFrameCallback(this, frame);
          frame = EdenLogicProtocol.Read(stream);
        }
        if(!m_closing) set_state(EState.ConnectionLost, "Closed by " + m_host);
      }
      catch(Exception e)
      {
        if(!m_closing) set_state(EState.ConnectionLost, e.Message);
      }
      finally
      {
        lock(m_lock)
        {
          socket.Close();
          // Clears the shared fields only if they still belong to this run, so a newer session's
          // socket is left alone.
          if(m_socket == socket) { m_socket = null; m_stream = null; }
        }
      }
    }
    void set_state(EState eState, object info)
    {
      m_state = eState;
      if(onStateCallback != null) onStateCallback(this, eState, info);
    }
  }
}
