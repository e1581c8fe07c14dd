/// <summary>
/// Callback with no parameters for the end of a row-list animation.
/// </summary>
public delegate void syvelinGui3dEveRowListEndAnimationProEvent();
