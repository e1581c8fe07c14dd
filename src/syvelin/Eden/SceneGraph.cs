/*
 * Configuration file (<serial>.eden, JSON read with System.Text.Json) parsed into the scene graph:
 * { "scene": { "name", "guiMapStyle": bool, "arabic": bool, "mainBarWidth": int, "canvas": { "w", "h" } },
 *   "images": [ { "id", "data": base64 PNG, "dataSelected": optional base64 PNG } ],
 *   "colorPresets": [ { "name", "reference" } ],
 *   "nodes": [ node ] }
 * node: { "type": EType name, "name", "reference": parameter uid, "icons": [ { "srcId": image id, "color": "#RRGGBBAA",
 *   "size": [w,h], "offset": [x,y] } ], "tags": [..], "users": [..] (optional: only these users see it), "children": [ node ],
 *   per type: min, max, step, digits, suffix, descriptions, color0, color1, text0, text1, password, url, prev, next (uids) }
 * "value" (optional) is the initial value the controller holds; the client does not read it.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

// SceneGraph is a namespace (callers write `using syvelin.Eden.SceneGraph;`); the graph itself is SceneGraph.Graph.
namespace syvelin.Eden.SceneGraph
{
  /// <summary>
  /// Names are matched case-insensitively against a node's "type" string by Enum.Parse in add_node.
  /// Scene, MainBar, TabBar, Chart and BarGraph have no case in create, so they become plain Base
  /// nodes.
  /// </summary>
  public enum EType { Scene, MainBar, TabBar, Switch, Pulse, Lock, Shutter, Combo, Slider, Tuner, Thermostat, TimedThermostat, Scenario, RGBLight, ColorPreset, Seeker, Info, InfoColor, InfoText, IPCamera, Chart, BarGraph }
  /// <summary>
  /// Model marks a local call to a typed SetValue overload; Eve marks a value applied from a
  /// received frame.
  /// </summary>
  public enum EChanger { Model, Eve }
  public enum EShutterValue : byte { Stop = 0, Open = 1, Close = 2 }
  /// <summary>
  /// Seeker.SetValue(IFrame) picks one of these from which part, prev or next, the frame targets
  /// and whether its byte is 1.
  /// </summary>
  public enum ESeekerValue : byte { PrevStop, PrevPlay, NextStop, NextPlay }

  /// <summary>
  /// Raised by Base.changed after every value change, with the node and the side that made it.
  /// </summary>
  public delegate void PtrOnValueChange(Base sender, EChanger eChanger);

  /// <summary>
  /// Filled by Graph.color from "#RRGGBB" or "#RRGGBBAA"; icons default to opaque white.
  /// </summary>
  public struct RGBA { public byte r, g, b, a; }
  public class TextureTransform { public float[] size = { 1f, 1f }; public float[] offset = { 0f, 0f }; }
  public class SceneCanvas { public int w = 1200; public int h = 800; }
  public class Icon { public string srcId = string.Empty; public RGBA color = new RGBA { r = 255, g = 255, b = 255, a = 255 }; public TextureTransform textureTransform = new TextureTransform(); }
  public class SourceImage { public string id; public byte[] data; public byte[] dataSelected; }

  /// <summary>
  /// Common node data. This SetValue ignores the frame content and only reports an Eve change,
  /// which is all that Base, IPCamera and other typeless nodes do with a frame.
  /// </summary>
  public class Base
  {
    public string           name      = string.Empty;
    public EType            eType;
    public string           reference = string.Empty;
    public List<Icon>       icons     = new List<Icon>();
    public List<string>     tags      = new List<string>();
    public Scene            scene;
    public bool             isWaitingResponse;
    public PtrOnValueChange onValueChangeCallback;

    public virtual void SetValue(IFrame iFrame)
    {
      changed(EChanger.Eve);
    }
    protected void changed(EChanger eChanger)
    {
      // A local change marks the node as awaiting the controller's answer, and any Eve change
      // clears the flag again.
      isWaitingResponse = eChanger == EChanger.Model;
      if(onValueChangeCallback != null) onValueChangeCallback(this, eChanger);
    }
    public override string ToString()
    {
      return eType + " " + name + " (" + reference + ")";
    }
  }

  /// <summary>
  /// The typed overload is the local path. The IFrame override converts with GetAsUChar, so a UInt
  /// frame of 300 becomes 44 through the byte cast.
  /// </summary>
  public class ByteNode : Base
  {
    public byte value;
    public void SetValue(byte bValue)                  { value = bValue; changed(EChanger.Model); }
    public override void SetValue(IFrame iFrame)       { value = iFrame.GetAsUChar(); changed(EChanger.Eve); }
  }
  /// <summary>
  /// These defaults only survive for nodes built outside Graph.create, which supplies its own
  /// per-type min, max and step.
  /// </summary>
  public class FloatNode : Base
  {
    public float value, min = 0f, max = 1f, step = 0.1f;
    public void SetValue(float fValue)                 { value = fValue; changed(EChanger.Model); }
    public override void SetValue(IFrame iFrame)       { value = iFrame.GetAsFloat(); changed(EChanger.Eve); }
  }
  /// <summary>
  /// Colour as one uint taken from the frame with GetAsUInt.
  /// </summary>
  public class ColorNode : Base
  {
    public uint value;
    public void SetValue(uint uValue)                  { value = uValue; changed(EChanger.Model); }
    public override void SetValue(IFrame iFrame)       { value = iFrame.GetAsUInt(); changed(EChanger.Eve); }
  }

  public class Switch : ByteNode { }
  public class Pulse : ByteNode { }
  public class Scenario : ByteNode { }
  public class Lock : ByteNode { public string password = string.Empty; }
  public class Combo : ByteNode { public List<string> descriptions = new List<string>(); }
  public class InfoColor : ByteNode { public RGBA color0, color1; }
  public class InfoText : InfoColor { public string text0 = string.Empty, text1 = string.Empty; }
  public class Slider : FloatNode { }
  public class Thermostat : FloatNode { }
  /// <summary>
  /// create falls back to 0 digits, not this field's 1, when the key is absent.
  /// </summary>
  public class Tuner : FloatNode { public int digits = 1; public string suffix = string.Empty; }
  public class RGBLight : ColorNode { }
  public class ColorPreset : ColorNode { }
  public class Info : Base
  {
    public string value = string.Empty;
    /// <summary>
    /// Any frame type is stored as text, so a UInt 7 becomes "7".
    /// </summary>
    public override void SetValue(IFrame iFrame)       { value = iFrame.GetAsString(); changed(EChanger.Eve); }
  }
  public class IPCamera : Base
  {
    public string url = string.Empty;
  }
  public class Shutter : Base
  {
    public EShutterValue value;
    public void SetValue(EShutterValue eValue)         { value = eValue; changed(EChanger.Model); }
    /// <summary>
    /// The frame byte is cast straight to EShutterValue, so bytes above 2 give values with no name.
    /// </summary>
    public override void SetValue(IFrame iFrame)       { value = (EShutterValue)iFrame.GetAsUChar(); changed(EChanger.Eve); }
  }
  /// <summary>
  /// One of the seeker's two parameters: its uid string and the last byte received for it.
  /// </summary>
  public class SeekerPart { public string reference = string.Empty; public byte value; }
  public class Seeker : Base
  {
    public ESeekerValue value;
    public SeekerPart   prev = new SeekerPart(), next = new SeekerPart();
    public void SetValue(ESeekerValue eValue)          { value = eValue; changed(EChanger.Model); }
    public override void SetValue(IFrame iFrame)
    {
      // The frame id, as a decimal string, is compared with the prev and next uids. A byte of 1
      // gives Play and anything else gives Stop. A frame that matches neither leaves value as it
      // was but still reports a change.
      string uid = iFrame.parameterID.ToString();
      if(uid == prev.reference)      { prev.value = iFrame.GetAsUChar(); value = prev.value == 1 ? ESeekerValue.PrevPlay : ESeekerValue.PrevStop; }
      else if(uid == next.reference) { next.value = iFrame.GetAsUChar(); value = next.value == 1 ? ESeekerValue.NextPlay : ESeekerValue.NextStop; }
      changed(EChanger.Eve);
    }
  }
  public class TimedThermostat : Base
  {
    public byte     mode;
    public float    min = 5f, max = 30f, step = 0.5f;
    /// <summary>
    /// 168 is 7 days × 24 hours, indexed as day * 24 + hour, so day 1 hour 3 is slot 27.
    /// </summary>
    public float[]  temperatures = new float[168];
    public void SetValue(byte bMode)                   { mode = bMode; changed(EChanger.Model); }
    /// <summary>
    /// Copies at most 168 values; a shorter array leaves the remaining slots as they were.
    /// </summary>
    public void SetValue(float[] aTemperatures)        { Array.Copy(aTemperatures, temperatures, Math.Min(168, aTemperatures.Length)); changed(EChanger.Model); }
    public void SetValue(int day, int hour, float value){ temperatures[day * 24 + hour] = value; changed(EChanger.Model); }
    public override void SetValue(IFrame iFrame)
    {
      byte[] data = iFrame.GetAsArray();
      // The frame holds one mode byte and then 168 floats of 4 bytes each, 673 bytes in all. A
      // shorter frame keeps the old values but still reports a change. BlockCopy counts bytes, so
      // 672 fills all 168 floats in the machine's byte order.
      if(data.Length >= 673)
      {
        mode = data[0];
        Buffer.BlockCopy(data, 1, temperatures, 0, 672);
      }
      changed(EChanger.Eve);
    }
  }

  /// <summary>
  /// Root data of a parsed configuration. components maps a parameter uid string to each node
  /// registered under it.
  /// </summary>
  public class Scene : Base
  {
    public bool                             isGuiMapStyle;
    public bool                             isArabic;
    public int                              mainBarWidth  = 120;
    public SceneCanvas                      canvas        = new SceneCanvas();
    public Dictionary<string, SourceImage>  images        = new Dictionary<string, SourceImage>();
    public List<ColorPreset>                colorPresets  = new List<ColorPreset>();
    public Dictionary<string, List<Base>>   components    = new Dictionary<string, List<Base>>();
    public List<Base>                       nodes         = new List<Base>();

    /// <summary>
    /// Returns nodes sharing at least one tag with aTags, in parse order; an empty aTags gives an
    /// empty list.
    /// </summary>
    public List<Base> GetNodesByTags(List<string> aTags)
    {
      List<Base> aRes = new List<Base>();
      foreach(Base node in nodes)
      {
        if(node.tags.Exists(tag => aTags.Contains(tag))) aRes.Add(node);
      }
      return aRes;
    }
    public void Register(string strUid, Base node)
    {
      // Empty uids are skipped, and Contains keeps a node at most once per uid list.
      if(string.IsNullOrEmpty(strUid)) return;
      List<Base> aNodes;
      if(!components.TryGetValue(strUid, out aNodes)) components[strUid] = aNodes = new List<Base>();
      if(!aNodes.Contains(node)) aNodes.Add(node);
    }
  }

  /// <summary>
  /// Holds the current tree, whose root is a placeholder Scene until Parse succeeds.
  /// </summary>
  public class Graph
  {
    Tree<Base> m_root = new Tree<Base>(new Scene { eType = EType.Scene });

    public Tree<Base> root { get { return m_root; } }

    public void Parse(string strFile, string strUserName)
    {
      // Builds the new scene and tree aside and swaps m_root only at the end. A thrown error, such
      // as bad JSON, an unknown type name or bad base64, therefore leaves the previous tree in
      // place.
      using(JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllBytes(strFile)))
      {
        JsonElement json  = doc.RootElement;
        Scene       scene = new Scene { eType = EType.Scene };
        JsonElement e;
        // The scene points to itself, so the root has scene set like every node below it.
        scene.scene = scene;
        if(json.TryGetProperty("scene", out e))
        {
          scene.name          = str(e, "name");
          scene.isGuiMapStyle = flag(e, "guiMapStyle");
          scene.isArabic      = flag(e, "arabic");
          scene.mainBarWidth  = (int)num(e, "mainBarWidth", 120);
          JsonElement c;
          if(e.TryGetProperty("canvas", out c)) scene.canvas = new SceneCanvas { w = (int)num(c, "w", 1200), h = (int)num(c, "h", 800) };
        }
        foreach(JsonElement img in list(json, "images"))
        {
          SourceImage image = new SourceImage { id = str(img, "id"), data = base64(img, "data"), dataSelected = base64(img, "dataSelected") };
          // A later image with the same id replaces an earlier one.
          scene.images[image.id] = image;
        }
        foreach(JsonElement p in list(json, "colorPresets"))
        {
          // Presets stay outside the tree but are registered by reference like nodes.
          ColorPreset preset = new ColorPreset { eType = EType.ColorPreset, name = str(p, "name"), reference = str(p, "reference"), scene = scene };
          scene.colorPresets.Add(preset);
          scene.Register(preset.reference, preset);
        }
        Tree<Base> root = new Tree<Base>(scene);
        foreach(JsonElement n in list(json, "nodes")) add_node(root, n, scene, strUserName);
        m_root = root;
      }
    }
    /// <summary>
    /// Replaces the tree with an empty placeholder scene.
    /// </summary>
    public void Destroy()
    {
      m_root = new Tree<Base>(new Scene { eType = EType.Scene });
    }

    static void add_node(Tree<Base> parent, JsonElement json, Scene scene, string strUserName)
    {
      List<string> users = strings(json, "users");
      // A node with a users list is skipped, together with its whole subtree, unless strUserName
      // is listed. An absent or empty list shows the node to everyone.
      if(users.Count > 0 && !users.Contains(strUserName)) return;

      // Because the match ignores case, "slider" works; an unknown or empty name throws and aborts
      // the whole Parse.
      EType eType = (EType)Enum.Parse(typeof(EType), str(json, "type"), true);
      Base  node  = create(eType, json);
      node.eType      = eType;
      node.name       = str(json, "name");
      node.reference  = str(json, "reference");
      node.tags       = strings(json, "tags");
      node.scene      = scene;
      foreach(JsonElement i in list(json, "icons"))
      {
        Icon icon = new Icon { srcId = str(i, "srcId") };
        // Only a present color key overrides the opaque white default. Size and offset need
        // exactly two numbers, otherwise the defaults 1,1 and 0,0 remain.
        if(i.TryGetProperty("color", out _)) icon.color = color(i, "color");
        float[] size = floats(i, "size"), offset = floats(i, "offset");
        if(size.Length == 2) icon.textureTransform.size = size;
        if(offset.Length == 2) icon.textureTransform.offset = offset;
        node.icons.Add(icon);
      }
      // Each node is added before its children, so nodes ends up in depth-first pre-order.
      scene.nodes.Add(node);
      scene.Register(node.reference, node);
      Seeker seeker = node as Seeker;
      // A Seeker is also registered under its prev and next uids, so it can be found by either
      // part's id.
      if(seeker != null) { scene.Register(seeker.prev.reference, seeker); scene.Register(seeker.next.reference, seeker); }

      Tree<Base> tree = parent.AddChild(node);
      foreach(JsonElement c in list(json, "children")) add_node(tree, c, scene, strUserName);
    }
    static Base create(EType eType, JsonElement json)
    {
      // Reads the type-specific keys with per-type defaults; for example a Slider with no keys
      // gets 0..1 in steps of 0.01.
      switch(eType)
      {
        case EType.Switch:          return new Switch();
        case EType.Pulse:           return new Pulse();
        case EType.Scenario:        return new Scenario();
        case EType.Lock:            return new Lock { password = str(json, "password") };
        case EType.Combo:           return new Combo { descriptions = strings(json, "descriptions") };
        case EType.InfoColor:       return new InfoColor { color0 = color(json, "color0"), color1 = color(json, "color1") };
        case EType.InfoText:        return new InfoText { color0 = color(json, "color0"), color1 = color(json, "color1"), text0 = str(json, "text0"), text1 = str(json, "text1") };
        case EType.Slider:          return new Slider { min = num(json, "min", 0), max = num(json, "max", 1), step = num(json, "step", 0.01f) };
        case EType.Thermostat:      return new Thermostat { min = num(json, "min", 5), max = num(json, "max", 30), step = num(json, "step", 0.5f) };
        case EType.Tuner:           return new Tuner { min = num(json, "min", 0), max = num(json, "max", 100), step = num(json, "step", 1), digits = (int)num(json, "digits", 0), suffix = str(json, "suffix") };
        case EType.TimedThermostat: return new TimedThermostat { min = num(json, "min", 5), max = num(json, "max", 30), step = num(json, "step", 0.5f) };
        case EType.RGBLight:        return new RGBLight();
        case EType.ColorPreset:     return new ColorPreset();
        case EType.Info:            return new Info();
        case EType.IPCamera:        return new IPCamera { url = str(json, "url") };
        case EType.Shutter:         return new Shutter();
        case EType.Seeker:          return new Seeker { prev = new SeekerPart { reference = str(json, "prev") }, next = new SeekerPart { reference = str(json, "next") } };
        default:                    return new Base();
      }
    }

    static IEnumerable<JsonElement> list(JsonElement json, string key)
    {
      JsonElement e;
      // A missing or non-array key gives an empty sequence, so callers need no checks.
      if(json.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.Array) return e.EnumerateArray();
      return new JsonElement[0];
    }
    static string str(JsonElement json, string key)
    {
      JsonElement e;
      if(!json.TryGetProperty(key, out e)) return string.Empty;
      // Non-string values come back as raw JSON text, so a numeric reference 42 becomes "42".
      return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
    }
    static bool flag(JsonElement json, string key)
    {
      JsonElement e;
      // Only a JSON true counts; a string "true" or the number 1 gives false.
      return json.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.True;
    }
    static float num(JsonElement json, string key, float fDefault)
    {
      JsonElement e;
      // A non-number value falls back to the default rather than throwing.
      return json.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : fDefault;
    }
    static List<string> strings(JsonElement json, string key)
    {
      List<string> aRes = new List<string>();
      // Every element has to be a JSON string; GetString throws on numbers or objects.
      foreach(JsonElement e in list(json, key)) aRes.Add(e.GetString());
      return aRes;
    }
    static float[] floats(JsonElement json, string key)
    {
      List<float> aRes = new List<float>();
      foreach(JsonElement e in list(json, key)) aRes.Add(e.GetSingle());
      return aRes.ToArray();
    }
    static byte[] base64(JsonElement json, string key)
    {
      string s = str(json, key);
      // An absent or empty key gives null, e.g. an image with no dataSelected; invalid base64
      // throws.
      return string.IsNullOrEmpty(s) ? null : Convert.FromBase64String(s);
    }
    static RGBA color(JsonElement json, string key)
    {
      string s = str(json, key).TrimStart('#');
      // "#RRGGBB" gets FF alpha, so "#FF8000" becomes FF8000FF, giving r 255, g 128, b 0, a 255.
      // Any other length yields opaque white.
      if(s.Length == 6) s += "FF";
      uint   u = s.Length == 8 ? Convert.ToUInt32(s, 16) : 0xFFFFFFFF;
      return new RGBA { r = (byte)(u >> 24), g = (byte)(u >> 16), b = (byte)(u >> 8), a = (byte)u };
    }
  }
}
