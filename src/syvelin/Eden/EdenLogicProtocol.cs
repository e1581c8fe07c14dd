/*
 * Eden wire protocol (TCP, default port 18000). Every message is one frame:
 *   uint32 length (little endian, bytes that follow) | uint32 parameterID | byte scope | byte type | payload
 * scope: EProtocolDataFrameScope (Query 0, Response 1, Set 2, Event 3, Error 4).
 * type : EProtocolDataFrameType  (None 0, UChar 1 = 1 byte, UInt 2 = uint32 LE, Float 3 = float32 LE,
 *        String 4 = UTF-8, Array 5 = raw bytes).
 * Session: the client sends Login (1000001, Query, String "user\npassword\nclientName"); the controller answers
 * Login/Response/UChar with ELogin (0 Opened, 1 AuthenticationFailed, 2 MaxClientsReached) and closes on failure.
 * Then: Query of a parameter -> Response with its value (type None when never set); Set of a parameter ->
 * the controller stores it and sends Event with the new value to every client; Error answers a bad request
 * with a String. System parameters answered as String: 1010017 serial, 1010028 version, 1010021 timestamp,
 * 1010007 configuration md5 (lower-case hex of the file); 1010009 client priority (UChar); 1010003 (Event) the
 * configuration changed; 1010018 (Event, String JSON {"ready":1,"id":N}) a parameter became ready.
 * Download (1000002, Query, String client md5): the controller answers with Response/Array chunks of
 * uint32 total size | uint32 offset | bytes, the last one ending at total (an empty file is one chunk with total 0).
 */
using System;
using System.Text;

namespace syvelin
{
  public enum EProtocolDataFrameScope : byte { Query = 0, Response = 1, Set = 2, Event = 3, Error = 4 }
  public enum EProtocolDataFrameType : byte { None = 0, UChar = 1, UInt = 2, Float = 3, String = 4, Array = 5 }
}

namespace syvelin.Eden
{
  public static class EdenLogicProtocol
  {
    public const uint   Login                 = 1000001;
    public const uint   DownloadConfiguration = 1000002;
    public const uint   ServerSerial          = 1010017;
    public const uint   ClientLevel           = 1010009;
    public const uint   ParameterReady        = 1010018;
    public const uint   DbMd5                 = 1010007;
    public const uint   DbChanged             = 1010003;
    public const uint   ServerTimeStamp       = 1010021;
    public const uint   ServerVersion         = 1010028;
    public const int    MaxFrameLength        = 16 * 1024 * 1024;

    public static string name = "eden";

    public static byte[] Encode(IFrame iFrame)
    {
      byte[]  payload = iFrame.data ?? new byte[0];
      byte[]  buffer  = new byte[10 + payload.Length];
      BitConverter.TryWriteBytes(new Span<byte>(buffer, 0, 4), (uint)(6 + payload.Length));
      BitConverter.TryWriteBytes(new Span<byte>(buffer, 4, 4), iFrame.parameterID);
      buffer[8] = (byte)iFrame.scope;
      buffer[9] = (byte)iFrame.type;
      Buffer.BlockCopy(payload, 0, buffer, 10, payload.Length);
      return buffer;
    }
    public static Frame Read(System.IO.Stream oStream)
    {
      byte[]  head = read_exactly(oStream, 4);
      if(head == null) return null;
      int     length = (int)BitConverter.ToUInt32(head, 0);
      if(length < 6 || length > MaxFrameLength) throw new System.IO.InvalidDataException("Bad frame length " + length);
      byte[]  body = read_exactly(oStream, length);
      if(body == null) return null;
      byte[]  payload = new byte[length - 6];
      Buffer.BlockCopy(body, 6, payload, 0, payload.Length);
      return new Frame(BitConverter.ToUInt32(body, 0), (EProtocolDataFrameScope)body[4], (EProtocolDataFrameType)body[5], payload);
    }
    static byte[] read_exactly(System.IO.Stream oStream, int count)
    {
      byte[]  buffer = new byte[count];
      int     offset = 0;
      while(offset < count)
      {
        int n = oStream.Read(buffer, offset, count - offset);
        if(n <= 0) return null;
        offset += n;
      }
      return buffer;
    }
  }

  public interface IFrame
  {
    uint                    parameterID { get; }
    EProtocolDataFrameScope scope       { get; }
    EProtocolDataFrameType  type        { get; }
    byte[]                  data        { get; }
    string  GetAsString();
    byte    GetAsUChar();
    uint    GetAsUInt();
    float   GetAsFloat();
    byte[]  GetAsArray();
    string  Dump(int maxBytes);
  }

  public class Frame : IFrame
  {
    uint                    m_parameterID;
    EProtocolDataFrameScope m_scope;
    EProtocolDataFrameType  m_type;
    byte[]                  m_data;

    public Frame(uint parameterID, EProtocolDataFrameScope eScope, EProtocolDataFrameType eType, byte[] data)
    {
      m_parameterID = parameterID;
      m_scope       = eScope;
      m_type        = eType;
      m_data        = data ?? new byte[0];
    }
    public static Frame FromByte(uint id, EProtocolDataFrameScope eScope, byte value)     { return new Frame(id, eScope, EProtocolDataFrameType.UChar, new byte[] { value }); }
    public static Frame FromUInt(uint id, EProtocolDataFrameScope eScope, uint value)     { return new Frame(id, eScope, EProtocolDataFrameType.UInt, BitConverter.GetBytes(value)); }
    public static Frame FromFloat(uint id, EProtocolDataFrameScope eScope, float value)   { return new Frame(id, eScope, EProtocolDataFrameType.Float, BitConverter.GetBytes(value)); }
    public static Frame FromString(uint id, EProtocolDataFrameScope eScope, string value) { return new Frame(id, eScope, EProtocolDataFrameType.String, Encoding.UTF8.GetBytes(value ?? string.Empty)); }

    public uint                    parameterID { get { return m_parameterID; } }
    public EProtocolDataFrameScope scope       { get { return m_scope; } }
    public EProtocolDataFrameType  type        { get { return m_type; } }
    public byte[]                  data        { get { return m_data; } }

    public string GetAsString()
    {
      switch(m_type)
      {
        case EProtocolDataFrameType.UChar:  return GetAsUChar().ToString();
        case EProtocolDataFrameType.UInt:   return GetAsUInt().ToString();
        case EProtocolDataFrameType.Float:  return GetAsFloat().ToString(System.Globalization.CultureInfo.InvariantCulture);
        default:                            return Encoding.UTF8.GetString(m_data);
      }
    }
    public byte GetAsUChar()
    {
      switch(m_type)
      {
        case EProtocolDataFrameType.UInt:   return (byte)GetAsUInt();
        case EProtocolDataFrameType.Float:  return (byte)GetAsFloat();
        case EProtocolDataFrameType.String: { byte b; byte.TryParse(GetAsString(), out b); return b; }
        default:                            return m_data.Length > 0 ? m_data[0] : (byte)0;
      }
    }
    public uint GetAsUInt()
    {
      switch(m_type)
      {
        case EProtocolDataFrameType.UChar:  return GetAsUChar();
        case EProtocolDataFrameType.Float:  return (uint)GetAsFloat();
        case EProtocolDataFrameType.String: { uint u; uint.TryParse(GetAsString(), out u); return u; }
        default:                            return m_data.Length >= 4 ? BitConverter.ToUInt32(m_data, 0) : (m_data.Length > 0 ? m_data[0] : 0u);
      }
    }
    public float GetAsFloat()
    {
      switch(m_type)
      {
        case EProtocolDataFrameType.UChar:
        case EProtocolDataFrameType.UInt:   return GetAsUInt();
        case EProtocolDataFrameType.String: { float f; float.TryParse(GetAsString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f); return f; }
        default:                            return m_data.Length >= 4 ? BitConverter.ToSingle(m_data, 0) : 0f;
      }
    }
    public byte[] GetAsArray()
    {
      return m_data;
    }
    public string Dump(int maxBytes)
    {
      int n = Math.Min(maxBytes, m_data.Length);
      return m_parameterID + " " + m_scope + " " + m_type + " [" + m_data.Length + "] " + BitConverter.ToString(m_data, 0, n) + (n < m_data.Length ? "..." : "");
    }
    public override string ToString()
    {
      return Dump(16);
    }
  }
}
