/// <summary>
/// Declares a recorder that is started with a uid, fed uid and string pairs, and rendered through
/// ToLogicString.
/// </summary>
public interface syvelinIRecorder
{
    bool isRecording { get; }
    uint pid { get; }

    void Start(uint uid);
    void Stop();

    void Add( uint uid, string strValue );

    string ToLogicString();
}
