/*
 * Defines a list of controllers that scrolls horizontally or vertically through a driver
 * GameObject with a size, a normalized position and a settable offset. Items are added with a
 * position and size, removed singly or all at once, and reordered from per-item height or width
 * dictionaries. Selection is tracked by index and item, alongside the last index and item, a
 * cursor and a selection color. Crop and align cameras attach and detach, and each detach call
 * returns a Camera; RemoveAllItems defaults bDestroy to true.
 */
using System.Collections.Generic;
using UnityEngine;

public interface syvelinIGui3dListController : syvelinIGui3dBaseController
{
  bool scrollHorizontal { get; set; }
  bool scrollVertical { get; set; }
  GameObject driver { get; }
  Vector3 driverSize { get; }
  Vector3 driverNormalizedPosition { get; }
  Vector3 driverOffset { get; set; }
  List<syvelinIGui3dBaseController> children { get; }
  Vector3 size { get; set; }
  int selectedIndex { get; }
  syvelinIGui3dBaseController selectedItem { get; }
  int lastIndex { get; }
  syvelinIGui3dBaseController lastItem { get; }
  syvelinIGui3dItem cursor { get; }
  Color selectionColor { get; set; }
  bool cursorEnabled { get; set; }
  syvelinGui3dListOnSelectionChangeCallback onSelectionChangeCallback { get; set; }
  syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateStartCallback { get; set; }
  syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateCallback { get; set; }
  syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateStopCallback { get; set; }
  void ReorderVertically(Dictionary<syvelinIGui3dBaseController, float> heights);
  void ReorderHorizontally(Dictionary<syvelinIGui3dBaseController, float> widths);
  void RemoveGui3dItem(syvelinIGui3dBaseController oItem);
  void RemoveAllItems(bool bDestroy = true);
  void AddGui3dItem(syvelinIGui3dBaseController oItem, Vector3 pos, Vector3 size);
  void AttachCropCamera(Camera oCamera);
  Camera DetachCropCamera();
  void AttachAlignCamera(Camera oCamera, syvelinAlignUtility.EMode eMode, bool extend = false);
  Camera DetachAlignCamera();
  void SelectItemByIndex(int index);
  void SelectItem(GameObject oObj);
  void ForceUpdate();
}
