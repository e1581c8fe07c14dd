/*
 * Declares a message box with a message string, buttons fetched by int id, a colored selection
 * area and a read-only lastButtonID. ExpandFromText and FitToText size the box from its text.
 */
using UnityEngine;

public interface syvelinIGui3dMessageBoxProController : syvelinIGui3dBaseController
{
    string message { get; set; }
    Color selectionAreaColor { get; set; }
    int lastButtonID { get; }

    syvelinIGui3dButtonProController GetButton(int id);

    /// <summary>
    /// Configures four button slots, and each one defaults to disabled with its own index digit as
    /// its name.
    /// </summary>
    void SetButtons(bool enable0 = false, string name0 = "0", 
        bool enable1 = false, string name1 = "1", 
        bool enable2 = false, string name2 = "2", 
        bool enable3 = false, string name3 = "3");
    void ExpandFromText();
    void FitToText();

    void Update();

    //
    //  Events
    //
    syvelinGui3dMessageBoxProControllerEvent onSelectionAreaCallback { get; set; }
    syvelinGui3dMessageBoxProControllerEvent onButtonCallback { get; set; }
}
