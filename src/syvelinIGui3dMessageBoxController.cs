//
// Delegates
//
public delegate void syvelinMessageBoxOnButtonCallback(byte id);

public interface syvelinIGui3dMessageBoxController : syvelinIGui3dBaseController
{
    //
    // Buttons
    //
    syvelinIGui3dButtonController buttonLeft { get; }
    syvelinIGui3dButtonController buttonCenter { get; }
    syvelinIGui3dButtonController buttonRight { get; }

    /// <summary>
    /// selectedButton is a byte, like the id passed to onButtonCallback, while enableButtonsMask is
    /// an int.
    /// </summary>
    byte selectedButton { get; set; }
    int enableButtonsMask { get; set; }

    syvelinMessageBoxOnButtonCallback onButtonCallback { get; set; }

    void Update();
}
