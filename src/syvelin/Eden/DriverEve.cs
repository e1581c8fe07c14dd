namespace syvelin.Eden
{
  // The Eden client's driver: a reconnecting, keep-alive session with an Eve controller (the Eden protocol of TcpClientEve.Client).
  public class DriverEve : TcpClientEve.Client
  {
    public DriverEve() : base(true, true)
    {
    }
  }
}
