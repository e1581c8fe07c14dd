/// <summary>
/// Callback with no parameters for the tuner's plus action.
/// </summary>
public delegate void syvelinGui3dEvePlusTunerProEvent();
