/// <summary>
/// Defines a chronothermostat whose temperatures are exchanged as a float array, bounded by
/// settable min, max and step values. A separate boolean state has its own setter, getter and
/// change callback.
/// </summary>
public interface syvelinIGui3dEveChronothermostatProController : syvelinIGui3dBaseController
{
  float valueMin { get; set; }
  float valueMax { get; set; }
  float valueStep { get; set; }
  void SetValue(float[] value);
  void SetValue(bool newState);
  float[] GetTemperaturesValue();
  bool GetStateValue();
  syvelinGui3dEveChronothermostatTemperaturesChangeProEvent onTemperaturesChangeCallback { get; set; }
  syvelinGui3dEveChronothermostatTemperatureChangeProEvent onTemperatureChangeCallback { get; set; }
  syvelinGui3dEveChronothermostatStateChangeProEvent onStateChangeCallback { get; set; }
}
