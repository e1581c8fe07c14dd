/*
 * Declares a keyboard manager with keyboard flags and a type, which is opened for a given text
 * controller and closed again. Its callback receives the manager, an action and the text
 * controller, and the optional reopen and lost-focus flags default to false.
 */
using UnityEngine;

//
// Delegates
//
public delegate void syvelinKeyboardManagerEvent(syvelinIKeyboardManagerController sender, syvelinKeyboardManagerController.EKeybordAction eAction, syvelinIGui3dTextProController textController);

public interface syvelinIKeyboardManagerController
{
    // Properties
    bool secure { get; set; }
    bool alert { get; set; }
    bool multiLine { get; set; }
    bool autocorrection { get; set; }
    TouchScreenKeyboardType eType { get; set; }

    // Events
    syvelinKeyboardManagerEvent onKeyboardCallback { get; set; }

    // Methods
    void OpenKeyboard(syvelinIGui3dTextProController textController, bool bForceReopen = false);
    void CloseKeyboard(bool bLostFocus = false);
}
