/*
 * Declares a read-only view of an orthographic camera: its background button, the camera itself,
 * the world-view bounds and delta, and the pixel size.
 */
using UnityEngine;

public interface syvelinIGui3dOrthogonalCameraProController
{
    syvelinIGui3dButtonProController background { get; }
    Camera camera { get; }
    Vector3 worldViewMin { get; }
    Vector3 worldViewMax { get; }
    Vector3 worldViewDelta { get; }
    Vector2 pixelSize { get; }
}
