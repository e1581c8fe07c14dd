/*
 * Declares a tuner that combines a slider with add and sub buttons, plus its own min, max, step,
 * value and suffix.
 */
using UnityEngine;

public interface syvelinIGui3dTunerController : syvelinIGui3dBaseController
{
    syvelinIGui3dSliderController tuner { get; }
    syvelinIGui3dButtonController add { get; }
    syvelinIGui3dButtonController sub { get; }

    float min { get; set; }
    float max { get; set; }
    float step { get; set; }
    float value { get; set; }
    string suffix { get; set; }

    void Update();
}
