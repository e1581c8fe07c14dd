/*
 * Declares a textured, optionally rounded mesh surface that exposes its GameObject and Mesh. The
 * texture source may be a Texture2D, a WebCamTexture or a RenderTexture, with two UV channels plus
 * texture size and offset. Graphic state can be saved under an int id, restored by that id or
 * fetched, and onGraphicStateSaved is a settable callback.
 */
using UnityEngine;

public interface syvelinIGui3dMesh
{
    GameObject gameObject { get; }
    Vector3 size { get; set; }
    Vector3 scale { get; set; }
    bool isEmpty { get; set; }
    bool isTrasparent { get; set; }
    bool isColored { get; set; }
    Color color { get; set; }
    Color alphaColor { get; set; }
    Color maskColor { get; set; }
    float maskColorWeight { get; set; }
    float transparency { get; set; }
    Texture2D texture { get; set; }
    WebCamTexture textureWebCam { get; set; }
    RenderTexture textureRender { get; set; }
    Vector2[] uv { get; set; }
    Vector2[] uv1 { get; set; }
    Vector2 textureSize { get; set; }
    Vector2 textureOffset { get; set; }
    int cornerMask { get; set; }
    int cornerResolution { get; set; }
    float cornerRadius { get; set; }
    Mesh mesh { get; }

    void Update();

    void RotateUV(float eulerAngle);

    void SaveCurrentGraphicStateAs(int id);
    void SetGraphicState(int id);
    syvelinGui3dMeshGraphicState GetGraphicState(int id);

    syvelinGui3dMeshOnGraphicStateSavedCallback onGraphicStateSaved { get; set; }
}
