// A stand-in for the Eve controller device: a plain TCP server (default 127.0.0.1:18000) speaking the Eden frame
// protocol that the client's syvelin.Eden code speaks (see src/syvelin/Eden/EdenLogicProtocol.cs). It checks the login
// (admin/password), serves its configuration file eve.eden in chunks, tells its serial, version, time stamp and the
// file's md5, answers parameter queries with the values it holds (first from the file's "value" fields) and sends
// each value a client sets as an event to every client.  Start: dotnet run --project stubs/EveController [port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace EveController
{
  public class Controller
  {
    const uint  Login = 1000001, Download = 1000002, Serial = 1010017, Level = 1010009, DbMd5 = 1010007, TimeStamp = 1010021, Version = 1010028;
    const byte  Query = 0, Response = 1, Set = 2, Event = 3, Error = 4;
    const byte  None = 0, UChar = 1, UInt = 2, Float = 3, String = 4, Array = 5;
    const int   Chunk = 512;
    const byte  LevelAdmin = 4;

    public const string User = "admin", Password = "password", SerialNumber = "EVE0001";

    readonly byte[]                               m_file;
    readonly string                               m_md5;
    readonly Dictionary<uint, (byte, byte[])>     m_values  = new Dictionary<uint, (byte, byte[])>();
    readonly List<Stream>                         m_clients = new List<Stream>();
    TcpListener                                   m_listener;

    public Controller(string strFile)
    {
      m_file = File.ReadAllBytes(strFile);
      m_md5  = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(m_file)).ToLowerInvariant();
      using(JsonDocument doc = JsonDocument.Parse(m_file))
      {
        hold(doc.RootElement, "colorPresets");
        hold(doc.RootElement, "nodes");
      }
    }

    public string md5 { get { return m_md5; } }

    public static void Main(string[] args)
    {
      int port = args.Length > 0 ? int.Parse(args[0]) : 18000;
      new Controller(Path.Combine(AppContext.BaseDirectory, "eve.eden")).Start(port);
      Camera.Start(18080);
      Console.WriteLine("Eve controller stand-in on 127.0.0.1:" + port + " (user " + User + ", password " + Password + "), camera on 127.0.0.1:18080");
      Thread.Sleep(Timeout.Infinite);
    }

    // Listens on 127.0.0.1:port (0 = a free port) and returns the port.
    public int Start(int port)
    {
      m_listener = new TcpListener(IPAddress.Loopback, port);
      m_listener.Start();
      new Thread(accept) { IsBackground = true, Name = "Eve controller" }.Start();
      return ((IPEndPoint)m_listener.LocalEndpoint).Port;
    }
    public void Stop()
    {
      m_listener.Stop();
      lock(m_clients) { foreach(Stream s in m_clients) s.Close(); }
    }

    // The file's "value" fields (integer -> UInt, other number -> Float, text -> String), by "reference", children too.
    void hold(JsonElement json, string key)
    {
      JsonElement list;
      if(!json.TryGetProperty(key, out list)) return;
      foreach(JsonElement node in list.EnumerateArray())
      {
        JsonElement reference, value;
        uint        id, u;
        if(node.TryGetProperty("reference", out reference) && uint.TryParse(reference.GetString(), out id) && node.TryGetProperty("value", out value))
        {
          if(value.ValueKind == JsonValueKind.String)  m_values[id] = (String, Encoding.UTF8.GetBytes(value.GetString()));
          else if(value.TryGetUInt32(out u))           m_values[id] = (UInt, BitConverter.GetBytes(u));
          else                                         m_values[id] = (Float, BitConverter.GetBytes(value.GetSingle()));
        }
        hold(node, "children");
      }
    }

    void accept()
    {
      try
      {
        while(true)
        {
          TcpClient client = m_listener.AcceptTcpClient();
          new Thread(() => serve(client)) { IsBackground = true }.Start();
        }
      }
      catch(SocketException) { }
      catch(ObjectDisposedException) { }
    }

    void serve(TcpClient client)
    {
      NetworkStream stream = client.GetStream();
      try
      {
        uint   id; byte scope, type; byte[] data;
        if(!read(stream, out id, out scope, out type, out data) || id != Login || scope != Query) return;
        string[] login = Encoding.UTF8.GetString(data).Split('\n');
        bool     ok    = login.Length >= 2 && login[0] == User && login[1] == Password;
        Console.WriteLine("Login " + login[0] + (ok ? " accepted" : " refused"));
        write(stream, Login, Response, UChar, new byte[] { (byte)(ok ? 0 : 1) });
        if(!ok) return;

        lock(m_clients) { m_clients.Add(stream); }
        while(read(stream, out id, out scope, out type, out data))
        {
          if(scope == Query)    answer(stream, id);
          else if(scope == Set) change(id, type, data);
          else                  write(stream, id, Error, String, Encoding.UTF8.GetBytes("Unexpected scope " + scope));
        }
      }
      catch(IOException) { }
      catch(ObjectDisposedException) { }
      finally
      {
        lock(m_clients) { m_clients.Remove(stream); }
        client.Close();
      }
    }

    void answer(Stream stream, uint id)
    {
      switch(id)
      {
        case Serial:    write(stream, id, Response, String, Encoding.UTF8.GetBytes(SerialNumber)); break;
        case Version:   write(stream, id, Response, String, Encoding.UTF8.GetBytes("1.0")); break;
        case TimeStamp: write(stream, id, Response, String, Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString())); break;
        case DbMd5:     write(stream, id, Response, String, Encoding.UTF8.GetBytes(m_md5)); break;
        case Level:     write(stream, id, Response, UChar, new byte[] { LevelAdmin }); break;
        case Download:
        {
          int offset = 0;
          do
          {
            int    n     = Math.Min(Chunk, m_file.Length - offset);
            byte[] chunk = new byte[8 + n];
            BitConverter.TryWriteBytes(new Span<byte>(chunk, 0, 4), (uint)m_file.Length);
            BitConverter.TryWriteBytes(new Span<byte>(chunk, 4, 4), (uint)offset);
            Buffer.BlockCopy(m_file, offset, chunk, 8, n);
            write(stream, id, Response, Array, chunk);
            offset += n;
          }
          while(offset < m_file.Length);
        }break;
        default:
        {
          (byte, byte[]) value;
          bool           known;
          lock(m_values) { known = m_values.TryGetValue(id, out value); }
          if(known) write(stream, id, Response, value.Item1, value.Item2);
          else      write(stream, id, Response, None, new byte[0]);
        }break;
      }
    }

    void change(uint id, byte type, byte[] data)
    {
      Stream[] clients;
      lock(m_values) { m_values[id] = (type, data); }
      lock(m_clients) { clients = m_clients.ToArray(); }
      Console.WriteLine("Set " + id + " type " + type + " [" + BitConverter.ToString(data) + "]");
      foreach(Stream s in clients)
      {
        try { write(s, id, Event, type, data); } catch(IOException) { } catch(ObjectDisposedException) { }
      }
    }

    // Frame: uint32 length (of what follows) | uint32 id | byte scope | byte type | payload, little endian.
    static bool read(Stream stream, out uint id, out byte scope, out byte type, out byte[] data)
    {
      BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
      id = 0; scope = type = 0; data = null;
      try
      {
        int length = reader.ReadInt32();
        if(length < 6) throw new IOException("Bad frame length " + length);
        id    = reader.ReadUInt32();
        scope = reader.ReadByte();
        type  = reader.ReadByte();
        data  = reader.ReadBytes(length - 6);
        return data.Length == length - 6;
      }
      catch(EndOfStreamException) { return false; }
    }
    static void write(Stream stream, uint id, byte scope, byte type, byte[] data)
    {
      MemoryStream buffer = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(buffer);
      writer.Write(6 + data.Length);
      writer.Write(id);
      writer.Write(scope);
      writer.Write(type);
      writer.Write(data);
      lock(stream) { stream.Write(buffer.GetBuffer(), 0, (int)buffer.Length); }
    }
  }
}
