/*
 * Declares a tab bar of button tabs that are added by name and addressed by int id. currentID is
 * settable, while previousID and tabsCount are read-only. A change callback can be attached, along
 * with three callbacks for interaction start, interaction and interaction end.
 */
using UnityEngine;

public interface syvelinIGui3dTabProController : syvelinIGui3dBaseController
{
    // Layout mode
    syvelinGui3dTabProController.EMode mode { get; set; }

    int currentID { get; set; }
    int previousID { get; }
    int tabsCount { get; }

    Vector3 visibleSize { get; }

    syvelinIGui3dButtonProController AddTab(string name);
    void ClearAllTabs();
    string GetTabName(int id);

    void Update();

    //
    //  Events
    //
    syvelinGui3dTabProEvent onChangedCallback { get; set; }
    syvelinGui3dTabProChangeEvent onInteractStartCallback { get; set; }
    syvelinGui3dTabProChangeEvent onInteractCallback { get; set; }
    syvelinGui3dTabProChangeEvent onInteractEndCallback { get; set; }
}
