/// <summary>
/// Callback receiving the new switch value as a single byte.
/// </summary>
public delegate void syvelinDimmerSwitchOnChangedCallback(byte newValue);
