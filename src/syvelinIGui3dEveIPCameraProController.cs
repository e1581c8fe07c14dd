/*
 * Defines a camera view that takes a Texture2D image, toggles a loader, and reports its
 * destruction.
 */
using UnityEngine;

public interface syvelinIGui3dEveIPCameraProController : syvelinIGui3dBaseController
{
  void setImage(Texture2D texture);
  void ShowLoader();
  void HideLoader();
  syvelinGui3dEveIPCameraProControllerEvent onDestroyCamera { get; set; }
  bool loaderIsHide { get; set; }
  Texture2D cameraTexture { get; set; }
}
