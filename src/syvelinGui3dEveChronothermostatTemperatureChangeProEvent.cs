/// <summary>
/// Event passing the sender, a day, an hour and the new temperature value.
/// </summary>
public delegate void syvelinGui3dEveChronothermostatTemperatureChangeProEvent(syvelinIGui3dEveChronothermostatProController sender, int day, int hour, float value);
