// A stand-in for the IP camera of the stand-in's configuration (a device, not rebuilt): an HTTP server on
// 127.0.0.1 (default port 18080) that streams one blank 8x8 grey JPEG a second as multipart/x-mixed-replace,
// as an MJPEG camera does.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace EveController
{
  public static class Camera
  {
    // baseline JPEG: one 8x8 grey block, quantization all 1, one-symbol Huffman tables, scan "DC 0, end of block"
    static readonly byte[] s_blank = jpeg();

    static byte[] jpeg()
    {
      byte[] table = new byte[17]; table[0] = 1;
      var b = new System.Collections.Generic.List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0, 0x43, 0 };
      for(int i = 0; i < 64; i++) b.Add(1);
      b.AddRange(new byte[] { 0xFF, 0xC0, 0, 0x0B, 8, 0, 8, 0, 8, 1, 1, 0x11, 0 });
      foreach(byte cls in new byte[] { 0x00, 0x10 }) { b.AddRange(new byte[] { 0xFF, 0xC4, 0, 0x14, cls }); b.AddRange(table); b.Add(0); }
      b.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 0x3F, 0, 0x3F, 0xFF, 0xD9 });
      return b.ToArray();
    }

    public static void Start(int port)
    {
      HttpListener http = new HttpListener();
      http.Prefixes.Add("http://127.0.0.1:" + port + "/");
      http.Start();
      new Thread(() =>
      {
        while(http.IsListening)
        {
          HttpListenerContext ctx = http.GetContext();
          new Thread(() => stream(ctx)) { IsBackground = true }.Start();
        }
      }) { IsBackground = true, Name = "Camera" }.Start();
    }

    static void stream(HttpListenerContext ctx)
    {
      ctx.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
      ctx.Response.SendChunked = true;
      try
      {
        while(true)
        {
          byte[] head = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: " + s_blank.Length + "\r\n\r\n");
          ctx.Response.OutputStream.Write(head, 0, head.Length);
          ctx.Response.OutputStream.Write(s_blank, 0, s_blank.Length);
          ctx.Response.OutputStream.Write(Encoding.ASCII.GetBytes("\r\n"), 0, 2);
          ctx.Response.OutputStream.Flush();
          Thread.Sleep(1000);
        }
      }
      catch(Exception) { ctx.Response.Abort(); }
    }
  }
}
