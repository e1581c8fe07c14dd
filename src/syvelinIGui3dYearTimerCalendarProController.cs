/*
 * Declares a calendar of named timers built on a year calendar and a title bar, both read-only.
 * Timers are addressed by int id. A timer's days are read back as a list of strings but are set
 * one day at a time from a UInt16 year with a byte month and a byte day.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public interface syvelinIGui3dYearTimerCalendarProController : syvelinIGui3dBaseController
{
    syvelinIGui3dTitleBarProController titleBar { get; }
    syvelinIGui3dYearCalendarProController calendar { get; }

    string label { get; set; }

    //
    //  Timer
    //
    int currentTimer { get; set; }
    int timersCount { get; }

    void RemoveAllTimers();
    void AddTimer(string name);
    string GetTimerName(int id);
    System.Collections.Generic.List<string> GetTimerDays(int id);
    void SetTimerDay(int id, UInt16 year, byte month, byte day);

    void SelectMonthYear(System.DateTime date);

    void Update();
    
    //
    //  Events
    //
    syvelinGui3dYearTimerCalendarProControllerEvent onBackCallback { get; set; }
    syvelinGui3dYearTimerCalendarProControllerEvent onOptionsCallback { get; set; }
    syvelinGui3dYearTimerCalendarProControllerEvent onTimerCallback { get; set; }
}
