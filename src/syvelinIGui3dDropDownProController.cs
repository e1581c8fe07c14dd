/*
 * Defines a drop-down control contract: items are read by int index, the selection is a settable
 * int, and selection changes are reported through a settable callback.
 */
using UnityEngine;

public interface syvelinIGui3dDropDownProController : syvelinIGui3dBaseController
{
  syvelinIGui3dButtonProController icon { get; }
  int selectedItem { get; set; }
  syvelinGui3dDropDownProController.EVisualItemsStyle eVisualItemsStyle { get; set; }
  int countItems { get; }
  float maxTextLength { get; }
  syvelinGui3dDropDownProController.Item GetItem(int index);
  /// <summary>
  /// The AddItem overloads add an optional color and an optional texture with its Vector4
  /// transform.
  /// </summary>
  void AddItem(string name);
  void AddItem(string name, Color color);
  void AddItem(string name, Texture2D texture, Vector4 textureTransform);
  void AddItem(string name, Color color, Texture2D texture, Vector4 textureTransform);
  void ClearAllItems();
  void Update();
  syvelinGui3dDropDownProEvent onSelectionChangedCallback { get; set; }
}
