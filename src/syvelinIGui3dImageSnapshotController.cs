/// <summary>
/// Defines a snapshot image fed from a url and a format string and started and stopped explicitly.
/// It has callbacks for start, stop and first frame, and a FitImage call.
/// </summary>
public interface syvelinIGui3dImageSnapshotController : syvelinIGui3dBaseController
{
  syvelinIGui3dBackgroundController image { get; }
  string url { get; set; }
  string format { get; set; }
  bool isStarted { get; }
  syvelinImageSnapshotOnStartCallback onStartCallback { get; set; }
  syvelinImageSnapshotOnStopCallback onStopCallback { get; set; }
  syvelinImageSnapshotOnFirstFrameCallback onFirstFrameCallback { get; set; }
  void Start();
  void Stop();
  void FitImage();
}
