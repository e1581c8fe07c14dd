/*
 * Declares a title bar with a label and read-only left and right buttons.
 */
using UnityEngine;

public interface syvelinIGui3dTitleBarProController : syvelinIGui3dBaseController
{
    string label { get; set; }

    syvelinIGui3dButtonProController buttonLeft { get; }
    syvelinIGui3dButtonProController buttonRight { get; }

    void Update();
}
