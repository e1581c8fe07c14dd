/*
 * Keeps one Texture2D per id, decoded from image bytes. Creating a texture under an id that is
 * already used destroys the earlier texture before replacing it. DestroyAllResources destroys
 * every stored texture and empties the map. Looking up a null or unknown id returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace syvelin.Unity
{
  public class ResourcesManager
  {
    Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();

    public Texture2D CreateTexture2D(string strId, byte[] data)
    {
      Texture2D texture = new Texture2D(2, 2);
      texture.LoadImage(data);
      texture.name = strId;
      Texture2D old;
      if(m_textures.TryGetValue(strId, out old)) Object.Destroy(old);
      m_textures[strId] = texture;
      return texture;
    }
    public Texture2D GetTexture2D(string strId)
    {
      Texture2D texture;
      return strId != null && m_textures.TryGetValue(strId, out texture) ? texture : null;
    }
    public void DestroyAllResources()
    {
      foreach(Texture2D texture in m_textures.Values) Object.Destroy(texture);
      m_textures.Clear();
    }
  }
}
