/*
 * Declares a view that is bound to a timer-week collection model through SetModel.
 */
using UnityEngine;

public interface syvelinIGui3dTimerWeekCollectionController : syvelinIGui3dBaseController
{
    // Model binding
    void SetModel(syvelinTimerWeekCollection oModel);

    void Update();
}
