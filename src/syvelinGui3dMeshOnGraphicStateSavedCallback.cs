/// <summary>
/// Callback passing the mesh that sent it and a saved state number.
/// </summary>
public delegate void syvelinGui3dMeshOnGraphicStateSavedCallback(syvelinIGui3dMesh sender, int state);
