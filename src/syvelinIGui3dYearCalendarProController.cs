/*
 * Declares a year calendar bounded by min and max dates, with a read-only current month-year and a
 * read-only selected date. Days are selected and read back as DateTime arrays. Draw is separate
 * from Update, and callbacks cover previous, next, month change, day selection and graphic state.
 */
using System;

using UnityEngine;

public interface syvelinIGui3dYearCalendarProController : syvelinIGui3dBaseController
{
    syvelinIGui3dTitleBarProController titleBar { get; }
    bool bottomTitleBar { get; set; }
    DateTime min { get; set; }
    DateTime max { get; set; }
    DateTime currentMonthYear { get; }

    DateTime selectedDate { get; }

    void SelectMonthYear(DateTime date);
    void SelectDays(DateTime[] days);
    DateTime[] GetSelectedDays();
    void Draw();

    void Update();

    //
    //  Events
    //
    syvelinGui3dYearCalendarProControllerEvent onPreviousCallback { get; set; }
    syvelinGui3dYearCalendarProControllerEvent onNextCallback { get; set; }
    syvelinGui3dYearCalendarProControllerEvent onChangeMonthCallback { get; set; }
    syvelinGui3dYearCalendarProControllerDaySelectedEvent onDaySelectedCallback { get; set; }
    syvelinGui3dYearCalendarProControllerGfxEvent onGfxStateCallback { get; set; }
}
