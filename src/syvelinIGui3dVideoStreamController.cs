/// <summary>
/// Declares a video stream view with a loader, an image, a url and a format, Start and Stop, and
/// start and first-frame callbacks.
/// </summary>
public interface syvelinIGui3dVideoStreamController : syvelinIGui3dBaseController
{
    syvelinIGui3dLoaderProController loader { get; }
    syvelinIGui3dBackgroundController image { get; }

    string url { get; set; }
    string format { get; set; }

    syvelinVideoStreamOnStartCallback onStart { get; set; }
    syvelinVideoStreamOnFirstFrameCallback onFirstFrameCallback { get; set; }

    void Start();
    void Stop();
    void Update();
}
