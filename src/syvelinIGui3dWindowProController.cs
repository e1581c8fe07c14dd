/*
 * Declares a window with a title bar, child items that are added and removed, and a resize
 * callback.
 */
using UnityEngine;

public interface syvelinIGui3dWindowProController : syvelinIGui3dBaseController
{
    syvelinIGui3dTitleBarProController titleBar { get; }

    void AddChild(syvelinIGui3dItem child);
    void RemoveChild(syvelinIGui3dItem child);

    void Update();

    //
    //  Events
    //
    syvelinGui3dWindowProResizeEvent onResizeCallback { get; set; }
}
