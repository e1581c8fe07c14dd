/*
 * Declares a slider over a min-to-max range with a step, a value and a suffix, where range is
 * read-only. The value can be read or set in normalized form, or set from a RaycastHit.
 */
using UnityEngine;

public interface syvelinIGui3dSliderController : syvelinIGui3dBaseController
{
    syvelinIGui3dItem slider { get; }

    float range { get; }

    float step { get; set; }

    float min { get; set; }

    float max { get; set; }

    float value { get; set; }

    string suffix { get; set; }

    bool moveInfoWithSlider { get; set; }


    float GetNormalizedValue();

    void SetFromNormalizedValue(float value);

    void SetValueFromRayCast(RaycastHit hit);


    syvelinSliderFormatInfoCallback onFormatInfoCallback { get; set; }
    syvelinSliderOnChangedCallback onChangedCallback { get; set; }

    void Update();
}
