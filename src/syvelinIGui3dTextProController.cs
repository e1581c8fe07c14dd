/*
 * Declares a text field with background, text and placeholder colors and values, an editable flag
 * and a keyboard-manager callback.
 */
using UnityEngine;

public interface syvelinIGui3dTextProController : syvelinIGui3dBaseController
{
    /* Visual */
    Color backgroundColor { get; set; }
    Color textColor { get; set; }
    string textValue { get; set; }
    Color placeholderColor { get; set; }
    string placeholderValue { get; set; }
    /* Functionality */
    bool editable { get; set; }

    //
    //  Events
    //
    syvelinKeyboardManagerEvent onKeyboardCallback { get; set; }
}
