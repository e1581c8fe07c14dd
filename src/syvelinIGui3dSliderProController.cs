/*
 * Declares a slider with a handler button and a read-only value and position, changed through
 * SetPosition or SetValue within the settable min, max and step.
 */
using UnityEngine;

public interface syvelinIGui3dSliderProController : syvelinIGui3dBaseController
{
    syvelinIGui3dButtonProController handler { get; }

    float value { get; }
    float position { get; }

    float min { get; set; }
    float max { get; set; }
    float step { get; set; }

    Color areaColor { get; set; }
    Color filledAreaColor { get; set; }

    void SetPosition(float position);
    void SetValue(float value);

    syvelinGui3dSliderProEvent onChangeCallback { get; set; }
}
