/// <summary>
/// Delegate taking the client controller and an IP address as a string.
/// </summary>
public delegate void PtrEdenClientControllerOnResolveIP(syvelinIEdenClientController oObj, string ip); 
