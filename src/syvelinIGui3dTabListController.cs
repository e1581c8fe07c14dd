/*
 * Declares a tab list built on a list controller, with the tab extent, the driver position in
 * world and local form, and a content canvas. Items are added with an optional offset and a
 * vertical scale that defaults to 1, either in general or to a given tab. An align camera with a
 * mode can be attached and detached, and ForceUpdate is its only update method.
 */
using System.Linq;

using UnityEngine;

public interface syvelinIGui3dTabListController : syvelinIGui3dBaseController
{
    syvelinIGui3dListController tabsList { get; }
    // tabs space extent
    Vector3 tabsSize { get; set; }
    // Where the driver is positioned
    Vector3 driverPosition { get; set; }
    Vector3 driverLocalPosition { get; set; }

    Vector2 tabContentCanvas { get; set; }

    // Tab align feature
    syvelinAlignUtility.EMode alignMode { get; set; }

    Vector3 size { get; set; }

    syvelinGui3dTabListOnTabChangeCallback onTabChangeCallback { get; set; }

    // Layout
    void AddGui3dItem(syvelinIGui3dBaseController oItem, float scaleY = 1.0f);
    void AddGui3dItem(syvelinIGui3dBaseController oItem, Vector3 offset, float scaleY = 1.0f);

    void AddGui3dItemToTab(syvelinIGui3dBaseController oItem, syvelinIGui3dBaseController oTab);
    syvelinIGui3dBaseController Get3dItemTab(syvelinIGui3dBaseController oTab);

    // Camera from where to make the alignment calculus
    void AttachAlignCamera(Camera oCamera, syvelinAlignUtility.EMode eMode, bool extend = false);
    Camera DetachAlignCamera();

    void ForceUpdate();
}
