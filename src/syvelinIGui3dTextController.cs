/*
 * Declares a text controller with a keyboard type and secure, alert and auto-correction flags,
 * plus callbacks for edit begin, change, end and cancel.
 */
using UnityEngine;

public interface syvelinIGui3dTextController : syvelinIGui3dBaseController
{
    //
    //  Keyboard
    //
    TouchScreenKeyboardType keyboadType { get; set; }
    bool keyboadSecure { get; set; }
    bool keyboadAlert { get; set; }
    bool keyboadAutoCorrection { get; set; }

    syvelinTextOnEditBeginCallback onEditBeginCallback { get; set; }
    syvelinTextOnEditChangeCallback onEditChangeCallback { get; set; }
    syvelinTextOnEditEndCallback onEditEndCallback { get; set; }
    syvelinTextOnEditCancelCallback onEditCancelCallback { get; set; }

    void Update();
}
