/*
 * Declares a timer view with named timers addressed by int id, a current timer, a current day, and
 * events for that day. An event is added from a day mask, hours, minutes and a disable flag,
 * returns an event summary controller, and can carry user data as an object. A separate event
 * controller is supplied through SetEventController.
 */
using UnityEngine;

public interface syvelinIGui3dTimerProController : syvelinIGui3dBaseController
{
    string label { get; set; }

    //
    //  Timer
    //
    int currentTimer { get; set; }
    int currentDay { get; set; }
    /// <summary>
    /// currentDayMask is a read-only int, of the same type as the maskDays passed to AddEvent.
    /// </summary>
    int currentDayMask { get; }

    void SetEventController(syvelinIGui3dEventProController eventController);

    void SelectToday();
    syvelinIGui3dEventSummaryProController AddEvent(int maskDays, byte hours, byte minutes, bool disable);
    void RemoveEvent(syvelinIGui3dBaseController oItem);

    void RemoveAllTimers();
    void AddTimer(string name);
    string GetTimerName(int id);

    void SetEventUserData(syvelinIGui3dBaseController oItem, object userData);
    object GetEventUserData(syvelinIGui3dBaseController oItem);

    void DispatchEvents();

    void Update();
    
    //
    //  Events
    //
    syvelinGui3dTimerProControllerEvent onBackCallback { get; set; }
    syvelinGui3dTimerProControllerEvent onAddCallback { get; set; }
    syvelinGui3dTimerProControllerEvent onDayCallback { get; set; }
    syvelinGui3dTimerProControllerEvent onTimerCallback { get; set; }

    syvelinGui3dTimerProControllerEventChange onEventAddCallback { get; set; }
    syvelinGui3dTimerProControllerEventChange onEventRemoveCallback { get; set; }
    syvelinGui3dTimerProControllerEventEdit onEventEditCallback { get; set; }
    syvelinGui3dTimerProControllerEventChange onEventEditValueCallback { get; set; }
    syvelinGui3dTimerProControllerEventChange onEventStateCallback { get; set; }
}
