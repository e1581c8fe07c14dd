/// <summary>
/// Declares a circle mesh whose only member is Update.
/// </summary>
public interface syvelinIGui3dMeshCircle
{
    void Update();
}
