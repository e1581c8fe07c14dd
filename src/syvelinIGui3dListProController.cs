/*
 * Defines a list of controllers that can be horizontal, scrollable, outlined and centered, with a
 * scroll bar, an item count and a content area. Each item may carry an object of user data, given
 * on AddItem or later through SetItemUserData. Removal defaults to destroying, and Reorder
 * defaults to no recompute.
 */
using System.Collections.Generic;
using UnityEngine;

public interface syvelinIGui3dListProController : syvelinIGui3dBaseController
{
  bool horizontal { get; set; }
  bool scrollable { get; set; }
  bool outline { get; set; }
  bool centerItems { get; set; }
  int count { get; }
  List<syvelinIGui3dBaseController> children { get; }
  Vector3 contentArea { get; }
  syvelinIGui3dScrollBarProController scrollBar { get; }
  void AttachCropCamera(Camera oCamera);
  Camera DetachCropCamera();
  void SetItemUserData(syvelinIGui3dBaseController oItem, object userData);
  object GetItemUserData(syvelinIGui3dBaseController oItem);
  void AddItem(syvelinIGui3dBaseController oItem, object userData = null);
  void RemoveItem(syvelinIGui3dBaseController oItem, bool bDestroy = true);
  void RemoveAllItems(bool bDestroy = true);
  void Reorder(bool bRecompute = false);
  void AlignContent(bool bBottom = true);
  void Update();
  syvelinGui3dListProEvenContentUpdate onContentUpdateCallback { get; set; }
  syvelinGui3dListProEvenSelectionChanged onSelectionChangedCallback { get; set; }
}
