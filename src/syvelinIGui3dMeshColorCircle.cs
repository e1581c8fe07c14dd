/// <summary>
/// Declares a color circle with a ushort step count, a thickness, and Rebuild and Update.
/// </summary>
public interface syvelinIGui3dMeshColorCircle
{
    ushort steps { get; set; }
    float thickness { get; set; }
    void Rebuild();
    void Update();
}
