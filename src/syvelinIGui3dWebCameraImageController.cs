/*
 * Declares a web camera image that can be resized, with fps defaulting to 15, played, stopped, and
 * copied into a Texture2D.
 */
using UnityEngine;

public interface syvelinIGui3dWebCameraImageController : syvelinIGui3dBaseController
{
    Color colorBars { get; set; }

    bool isPlaying { get; }

    Vector2 visibleArea { get; set; }

    void Resize(int w, int h, int fps = 15);

    void Play();
    void Stop();
    Texture2D CreateTexture2D(bool bVisibleArea = true);

    void Update();
}
