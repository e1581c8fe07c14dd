/// <summary>
/// Callback with no parameters for the tuner's minus action.
/// </summary>
public delegate void syvelinGui3dEveMinusTunerProEvent();
