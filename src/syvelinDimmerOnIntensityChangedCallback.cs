/// <summary>
/// Callback receiving the new intensity as a float value.
/// </summary>
public delegate void syvelinDimmerOnIntensityChangedCallback(float newValue);
