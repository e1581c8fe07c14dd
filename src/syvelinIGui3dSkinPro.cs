/*
 * Declares a read-only skin in which every member is a getter. It supplies materials, colors,
 * textures, a font with a style and a password char, and icon atlases with their names. An Eve
 * group repeats this pattern with its own textures, icon names, atlases and colors, and eSkin
 * identifies which skin an instance is.
 */
using UnityEngine;

public interface syvelinIGui3dSkinPro
{
    syvelinEGui3dSkinPro eSkin { get; }

    // Materials
    Material rgbaUvMaterial { get; }
    Material fontMaterial { get; }

    // Colors
    Color alertColor { get; }
    Color warningColor { get; }
    Color selectionColor { get; }

    // User Interface
    Texture2D borderTexture { get; }

    Texture2D backgroundSceneTexture { get; }
    Color backgroundSceneColor { get; }

    Texture2D backgroundTexture { get; }
    Color backgroundColor { get; }
    /// <summary>
    /// Background colors and text colors each come in normal, selected and disabled forms.
    /// </summary>
    Color backgroundSelectedColor { get; }
    Color backgroundDisabledColor { get; }

    Color textColor { get; }
    Color textSelectedColor { get; }
    Color textDisabledColor { get; }

    Font font { get; }
    FontStyle fontStyle { get; }
    char fontPasswordChar { get; }

    Texture2D itemBackgroundTexture { get; }
    Color itemBackgroundColor { get; }

    Color lineColor { get; }

    /// <summary>
    /// The icon names sit beside two atlases, one for normal icons and one for selected icons, and
    /// the Eve icons follow the same layout.
    /// </summary>
    string[] iconsNames { get; }
    syvelinGui3dAtlas icons { get; }
    syvelinGui3dAtlas iconsSelected { get; }

    // Menu
    Texture2D loaderTexture { get; }

    Texture2D colorMapTexture { get; }

    Texture2D listCursorTexture { get; }

    Texture2D shadowCircleTexture { get; }

    // Controller decorations
    float showFadeTime { get; }

    float titelBarHeight { get; }

    // Eve
    Texture2D eveBackgroundTexture { get; }
    Texture2D eveBarBackground { get;}
    Texture2D eveHomeBackground { get;}
    Texture2D eveSettingBackground { get; }

    Texture2D eveCopyTexture { get; }
    Texture2D evePasteTexture { get; }
    Texture2D eveLightTexture { get; }
    Texture2D evePresetTexture { get; }
    Texture2D evePresetShadeTexture { get; }
    Texture2D eveChronothermostatTexture { get; }
    Texture2D eveEditTexture { get; }
    Texture2D eveNavigatorTexture { get; }
    Texture2D eveNumericPadTexture { get; }
    Texture2D eveNavigatorIconTexture { get; }
    Texture2D eveAxisTexture { get; }
    Texture2D eveRemoteTexture { get; }

    string[] eveIconsNames { get; }
    syvelinGui3dAtlas eveIcons { get; }
    syvelinGui3dAtlas eveIconsSelected { get; }

    Color eveSelectionColor { get; }
    Color eveBackgroundColorA { get; }
    Color eveBackgroundColorB { get; }
    Color eveLineColor { get; }
    Color eveFeedbackColor { get; }
    Color eveListBackgroundColor { get; }    
}
