/*
 * Declares a text mesh with a container size, offset, anchor and font settings, plus placeholder
 * text with its own color and style. Flags mark it as editable or password, and overflow is
 * controlled by a bool, an EOverFlow mode and an overflow scale. MeasureText returns a Vector3 for
 * any given string, and graphic states can be saved and restored by int id.
 */
using UnityEngine;

public interface syvelinIGui3dMeshText
{
    GameObject gameObject { get; }
    Transform transform { get; }
    Vector3 containerSize { get; set; }
    Vector3 offset { get; set; }
    Color color { get; set; }
    Color colorPlaceholder { get; set; }
    bool overflow { get; set; }
    syvelinGui3dMeshText.EOverFlow eOverflow { get; set; }
    Vector3 overflowScale { get; set; }
    bool editable { get; set; }
    bool password { get; set; }
    string textPlaceholder { get; set; }
    string text { get; set; }

    Bounds textBounds { get; }

    float lineSpacing { get; set; }
    float fontSize { get; set; }
    float fontResolution { get; set; }
    FontStyle fontStyle { get; set; }
    FontStyle fontStylePlaceholder { get; set; }
    TextAnchor anchor { get; set; }
    float transparency { get; set; }

    Vector3 MeasureText(string text);

    void Update();
    void SaveCurrentGraphicStateAs(int id);
    void SetGraphicState(int id);
    syvelinGui3dMeshTextGraphicState GetGraphicState(int id);

    syvelinGui3dMeshTextOnGraphicStateSavedCallback onGraphicStateSaved { get; set; }
}
