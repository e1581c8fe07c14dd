/// <summary>
/// Event passing the sender, a source id and an option id.
/// </summary>
public delegate void syvelinGui3dEveRemoteControlProEvent(syvelinIGui3dEveRemoteControlProController sender, int sourceID, int optionID);
