/*
 * Declares a chart mesh with texture and color members, a settable chart type, and a size that is
 * separate from canvasSize. Line data comes as an array of positions and an array of colors, while
 * an area line takes a single color. Bars are defined either all at once through SetColumn or step
 * by step with SetBars, SetBarProperties and SetBarStepProperties.
 */
using UnityEngine;

public interface syvelinIGui3dMeshChart
{
    GameObject gameObject { get; }
    Transform transform { get; }
    Vector3 size { get; set; }
    Vector3 canvasSize { get; set; }
    bool isEmpty { get; set; }
    bool isTrasparent { get; set; }
    float transparency { get; set; }
    Color color { get; set; }
    Color alphaColor { get; set; }
    Color maskColor { get; set; }
    float maskColorWeight { get; set; }
    Texture2D texture { get; set; }
    WebCamTexture textureWebCam { get; set; }
    RenderTexture textureRender { get; set; }
    Vector2[] uv { get; set; }
    Vector2[] uv1 { get; set; }
    Vector2 textureSize { get; set; }
    Vector2 textureOffset { get; set; }
    Mesh mesh { get; }

    EChartType eType { get; set; }

    // Define line points and colors
    void SetMixedLine(Vector3[] positions, Color[] colors);
    void SetLine(Vector3[] positions, Color[] colors);
    void SetAreaLine(Vector3[] positions, Color color);

    /// <summary>
    /// Takes per-bar step counts, spacing and width arrays, plus per-step height and color arrays,
    /// alongside barsCount.
    /// </summary>
    void SetColumn(int barsCount, int[] barsSteps, float[] spacesBetweenBars, float[] widthBars, float[] barsStepsHeight, Color[] barsStepsColors);

    // Define bar structure
    void SetBars(int nBars);
    void SetBarProperties(int idBar, float width, float space, int steps);
    void SetBarStepProperties(int idBar, int idStep, float height, Color color);

    void Clear();
    void Update();
}
