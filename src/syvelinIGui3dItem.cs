/*
 * Describes a 3D GUI item wrapping a Unity GameObject and Transform together with its mesh,
 * controller, selection, animation and drag parts. Flags govern read-only, interactive, draggable,
 * gesture and active state, and size, layer and transparency are settable. Motion over time goes
 * through TranslateInTime and RotateInTime, each defaulting to one second. Settable callbacks
 * report layer, size, screen, transparency, interactivity and activity changes, gestures, and the
 * start and end of Show.
 */
using UnityEngine;

public interface syvelinIGui3dItem
{
  GameObject gameObject { get; }
  string name { get; set; }
  Transform transform { get; }
  syvelinIGui3dMesh mesh { get; }
  syvelinIGui3dBaseController controller { get; }
  syvelinSelectable selectable { get; }
  syvelinSelectionCallbacks selectionCallbacks { get; }
  syvelinAnimator animator { get; }
  bool readOnly { get; set; }
  bool isInteractive { get; set; }
  bool isDraggable { get; set; }
  syvelinIDraggableCallbacksInfo dragInfo { get; }
  bool isGesturable { get; set; }
  bool isActive { get; set; }
  bool isActiveInHierarchy { get; }
  int layer { get; set; }
  float transparency { get; set; }
  float zHeight { get; }
  Vector3 size { get; set; }
  Bounds bounds { get; }
  void SetDragAxes(bool x, bool y, bool z);
  void InvalidateGesture();
  void AlignToScreen(syvelinAlignUtility.EMode eMode);
  void MoveInsideScreen();
  void TranslateInTime(Vector3 position, float seconds = 1f);
  void RotateInTime(Quaternion rotation, float seconds = 1f);
  /// <summary>
  /// With no arguments, Show passes true for showing, animation and disable-on-end, and a zero
  /// delay.
  /// </summary>
  void Show(bool bShow = true, bool bAnimated = true, float delay = 0.0f, bool bDisableOnEnd = true);
  syvelinOnLayerChangedCallback onLayerChangedCallback { get; set; }
  syvelinOnSizeChangedCallback onSizeChangedCallback { get; set; }
  syvelinOnObjectCallback onWillbeDeactivatedCallback { get; set; }
  syvelinOnObjectCallback onActiveCallback { get; set; }
  syvelinOnScreenChangedCallback onScreenChangedCallback { get; set; }
  syvelinOnGestureCallback onGestureCallback { get; set; }
  syvelinOnTransparencyCallback onTransparencyCallback { get; set; }
  syvelinOnShowCallback onShowStartCallback { get; set; }
  syvelinOnShowCallback onShowEndCallback { get; set; }
  syvelinOnInteractiveCallback onInteractiveCallback { get; set; }
}
