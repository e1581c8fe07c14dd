/*
 * Declares a scroll bar with an orientation, a thickness, visible and content areas as Vector3,
 * and a float position.
 */
using UnityEngine;

public interface syvelinIGui3dScrollBarProController : syvelinIGui3dBaseController
{
    EScrollBarOrientation orientation { get; set; }
    float thickness { get; set; }
    Vector3 visibleArea { get; set; }
    Vector3 contentArea { get; set; }
    float position { get; set; }

    void Update();
}
