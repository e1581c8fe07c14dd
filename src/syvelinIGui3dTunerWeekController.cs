/*
 * Declares a week tuner with on, off, paste, copy and edit buttons, day buttons fetched by byte
 * id, and hour values read as a float array. SetParameters gives the range, snap, suffix and an
 * optional format callback, and SetData loads the hour values.
 */
using UnityEngine;

public interface syvelinIGui3dTunerWeekController : syvelinIGui3dBaseController
{
    syvelinIGui3dButtonController btnOn { get; }
    syvelinIGui3dButtonController btnOff { get; }
    syvelinIGui3dButtonController btnPaste { get; }
    syvelinIGui3dButtonController btnCopy { get; }
    syvelinIGui3dButtonController btnEdit { get; }

    float[] hoursWeekValues { get; }

    bool manual { get; set; }
    bool edit { get; set; }

    syvelinTunerWeekOnModeChangeCallback onModeChangeCallback { get; set; }

    syvelinIGui3dButtonController GetDay(byte id);
    void SelectDay(byte id);
    void SelectToday();
    void SetParameters(float min, float max, float snap, string suffix, syvelinSliderFormatInfoCallback onFormatCallBack = null);
    void SetData(float[] hoursWeek);
    
    void Update();
}
