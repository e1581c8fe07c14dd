/*
 * MJPEG over HTTP: a GET on `source` answered with multipart/x-mixed-replace; every part is one JPEG
 * (read by its Content-Length, or up to the next boundary when it has none). A background thread reads
 * the parts and queues them; DequeueFrame hands them out one at a time. Stop ends the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace syvelin.Video
{
  /// <summary>
  /// Raised on the reading thread with the exception's message as info, and not raised for failures
  /// that follow Stop.
  /// </summary>
  public delegate void PtrMjpegStreamOnError(IMjpegStream sender, object info);

  public interface IMjpegStream
  {
    string  source { get; set; }
    void    Start();
    void    Stop();
    byte[]  DequeueFrame();
  }

  public class MjpegStream : IMjpegStream
  {
    static readonly HttpClient  s_http    = new HttpClient();

    /// <summary>
    /// Guards m_thread and m_cancel across Start, Stop and the finally block in run; the frame
    /// queue is locked on itself instead.
    /// </summary>
    readonly object             m_lock    = new object();
    readonly Queue<byte[]>      m_frames  = new Queue<byte[]>();
    Thread                      m_thread  = null;
    CancellationTokenSource     m_cancel  = null;
    string                      m_source  = string.Empty;

    public PtrMjpegStreamOnError onErrorCallback;

    public string source { get { return m_source; } set { m_source = value; } }

    public void Start()
    {
      lock(m_lock)
      {
        // At most one reading thread per instance. Stop clears m_thread at once, so a Start right
        // after Stop launches a new thread while the old one may still be ending.
        if(m_thread != null) return;
        m_cancel = new CancellationTokenSource();
        CancellationToken token = m_cancel.Token;
        // The token is taken before the thread starts, so the thread keeps its own token after
        // Stop or a later Start replaces m_cancel.
        m_thread = new Thread(() => run(token)) { IsBackground = true, Name = "Mjpeg " + m_source };
        m_thread.Start();
      }
    }
    public void Stop()
    {
      lock(m_lock)
      {
        // Stop does not wait for the thread. Cancelling disposes the response through the
        // registration in run, and the read that fails then is not reported.
        if(m_cancel != null) m_cancel.Cancel();
        m_cancel = null;
        m_thread = null;
      }
    }
    public byte[] DequeueFrame()
    {
      // Returns null when no frame is waiting; frames come out in arrival order.
      lock(m_frames) { return m_frames.Count > 0 ? m_frames.Dequeue() : null; }
    }

    void run(CancellationToken token)
    {
      try
      {
        // ResponseHeadersRead returns as soon as the headers arrive, so the endless body can be
        // streamed. The token registration disposes the response on Stop, which ends reads blocked
        // inside read_parts.
        using(HttpResponseMessage response = s_http.Send(new HttpRequestMessage(HttpMethod.Get, m_source), HttpCompletionOption.ResponseHeadersRead, token))
        using(token.Register(response.Dispose))
        {
          response.EnsureSuccessStatusCode();
          string boundary = null;
          System.Net.Http.Headers.MediaTypeHeaderValue contentType = response.Content.Headers.ContentType;
          // Example: "multipart/x-mixed-replace; boundary=\"frame\"" yields frame. Any
          // non-multipart type leaves the boundary null, and the next line throws.
          if(contentType != null && contentType.MediaType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
          {
            foreach(System.Net.Http.Headers.NameValueHeaderValue p in contentType.Parameters)
              if(string.Equals(p.Name, "boundary", StringComparison.OrdinalIgnoreCase)) boundary = p.Value.Trim('"');
          }
          if(string.IsNullOrEmpty(boundary)) throw new InvalidDataException("Not a multipart stream: " + contentType);
          // A boundary given as --frame and one given as frame both end up as the delimiter
          // --frame.
          if(boundary.StartsWith("--")) boundary = boundary.Substring(2);
          read_parts(new BufferedStream(response.Content.ReadAsStream(token)), "--" + boundary, token);
        }
      }
      catch(Exception e)
      {
        if(!token.IsCancellationRequested && onErrorCallback != null) onErrorCallback(this, e.Message);
      }
      finally
      {
        // Clears the fields only while they still belong to this thread; after Stop and a new
        // Start they describe the new thread.
        lock(m_lock) { if(m_thread == Thread.CurrentThread) { m_thread = null; m_cancel = null; } }
      }
    }
    void read_parts(Stream stream, string delimiter, CancellationToken token)
    {
      // End marker of a part without Content-Length: CRLF and then the delimiter, e.g.
      // \r\n--frame.
      byte[]  bodyEnd = Encoding.ASCII.GetBytes("\r\n" + delimiter);
      // True when read_until has consumed the delimiter, which leaves the stream just after it on
      // the same line.
      bool    atPart  = false;
      while(!token.IsCancellationRequested)
      {
        string line;
        if(atPart)
        {
          line = read_line(stream);
          // The rest of that delimiter line is empty before another part, and -- after the last
          // one, as in --frame--.
          if(line == null || line.StartsWith("--")) return;
        }
        else
        {
          // Skips the preamble, or the CRLF left after a Content-Length body, until a line starts
          // with the delimiter.
          do { line = read_line(stream); if(line == null) return; } while(!line.StartsWith(delimiter));
          if(line.StartsWith(delimiter + "--")) return;
        }

        int length = -1;
        // Headers run up to the first empty line. Only content-length is read, matched
        // case-insensitively, with its 15-character name cut off before parsing.
        while((line = read_line(stream)) != null && line.Length > 0)
        {
          if(line.StartsWith("content-length:", StringComparison.OrdinalIgnoreCase)) int.TryParse(line.Substring(15).Trim(), out length);
        }
        if(line == null) return;

        byte[] jpeg;
        if(length >= 0)
        {
          jpeg = new byte[length];
          // ReadExactly throws if the stream ends early, and the catch in run reports it.
          stream.ReadExactly(jpeg, 0, length);
          atPart = false;
        }
        else
        {
          jpeg = read_until(stream, bodyEnd);
          if(jpeg == null) return;
          atPart = true;
        }
        lock(m_frames) { m_frames.Enqueue(jpeg); }
      }
    }
    static string read_line(Stream stream)
    {
      StringBuilder line = new StringBuilder();
      int b;
      // Reads one byte at a time. CR is dropped, so both CRLF and a bare LF end a line.
      while((b = stream.ReadByte()) != '\n')
      {
        // At end of stream a partial line is still returned; null comes back only when nothing was
        // read.
        if(b < 0) return line.Length > 0 ? line.ToString() : null;
        if(b != '\r') line.Append((char)b);
      }
      return line.ToString();
    }
    static byte[] read_until(Stream stream, byte[] end)
    {
      MemoryStream body = new MemoryStream();
      int b;
      while((b = stream.ReadByte()) >= 0)
      {
        body.WriteByte((byte)b);
        // After each byte, compares the last end.Length bytes with the marker. GetBuffer avoids a
        // copy but can hold spare bytes past Length, so the offset is taken from Length.
        if(body.Length >= end.Length && new ReadOnlySpan<byte>(body.GetBuffer(), (int)body.Length - end.Length, end.Length).SequenceEqual(end))
        {
          body.SetLength(body.Length - end.Length);
          return body.ToArray();
        }
      }
      // The stream ended without the marker, so the partial body is dropped.
      return null;
    }
  }
}
