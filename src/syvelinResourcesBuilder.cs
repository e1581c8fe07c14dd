using UnityEngine;

/// <summary>
/// It creates resources that are needed in 3d-GUI manager
/// </summary>
public class syvelinResourcesBuilder
{
    /// <summary>
    /// Builds texture2d with encoded image data
    /// </summary>
    /// <returns>
    /// The texture2 d.
    /// </returns>
    /// <param name='aData'>
    /// Encoded image data.
    /// </param>
    public static Texture2D BuildTexture2D(byte[] aData)
    {
        Texture2D texture = new Texture2D(2,2, TextureFormat.PVRTC_RGBA4, false);
        texture.LoadImage(aData);
        texture.Apply(false, false);
        return texture;
    }

    /// <summary>
    /// Builds the quad U v coordinates from EveManager data.
    /// </summary>
    /// <returns>
    /// The quad U v coordinates from eve manager data.
    /// </returns>
    /// <param name='canvasWidth'>
    /// Canvas width.
    /// </param>
    /// <param name='canvasHeight'>
    /// Canvas height.
    /// </param>
    /// <param name='pos'>
    /// Position.
    /// </param>
    /// <param name='size'>
    /// Size.
    /// </param>
    public static Vector2[] BuildQuadUVCoordinatesFromEveManagerData(float canvasWidth, float canvasHeight, Vector2 pos, Vector2 size)
    {
        Vector2[] uvs = new Vector2[4];
        
        Vector2 start;
        Vector2 end;
        
        start.x = (canvasWidth - (canvasWidth - pos.x))%canvasWidth * -1.0f;
        start.y = (canvasHeight - (canvasHeight - pos.y))%canvasHeight * -1.0f ;
        
        end.x = start.x + size.x ;
        end.y = start.y + size.y;
        
        start.y = canvasHeight - start.y;
        end.y = canvasHeight - end.y;
        
        start.x /= canvasWidth;
        start.y /= canvasHeight;
        end.x /= canvasWidth;
        end.y /= canvasHeight;
        
        uvs[0] = new Vector2(start.x, start.y);
        uvs[1] = new Vector2(start.x, end.y); 
        uvs[2] = new Vector2(end.x, start.y);
        uvs[3] = new Vector2(end.x, end.y);
        return uvs;
    }
    
    /// <summary>
    /// Builds the atlas.
    /// </summary>
    /// <returns>
    /// The atlas.
    /// </returns>
    /// <param name='texture'>
    /// Atlas texture
    /// </param>
    /// <param name='iconSize'>
    /// Image size
    /// </param>
    /// <param name='names'>
    /// Name array of images
    /// </param>
    public static syvelinGui3dAtlas BuildAtlas(Texture2D texture, Vector2 iconSize, string[] names)
    {
        syvelinGui3dAtlas retAtlas = new syvelinGui3dAtlas(texture, iconSize);
        
        for(int i=0; i<names.Length; ++i)
        {
            retAtlas.RegisterName(names[i], i);
        }
        
        return retAtlas;
    }
}
