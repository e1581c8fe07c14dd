/*
 * Builds every resource once in the constructor: two materials from named shaders, a dynamic font
 * that draws with the font material, one shared blank texture and four icon atlases, two for each
 * name list. The properties only hand these objects back or return fixed colours and numbers, so
 * each call sees the same instances and values for the life of the skin.
 */
using UnityEngine;

//
//  Skin of the 3d gui. The art is not part of the sources: every texture is a blank placeholder
//  of the right role, the icon atlases hold the icon names that the widgets look up.
//
public class syvelinGui3dSkinPro : syvelinIGui3dSkinPro
{
	/// <summary>
	/// Kept only to be returned by eSkin; nothing else in the skin reads it.
	/// </summary>
	private syvelinEGui3dSkinPro	m_eSkin;
	private Material				m_rgbaUvMaterial;
	private Material				m_fontMaterial;
	private Font					m_font;
	private Texture2D				m_blank;
	/// <summary>
	/// The getter below hands out this array itself, not a copy, so a change to its items is seen
	/// by every caller.
	/// </summary>
	private string[]				m_iconsNames = new string[] { "add", "arrow_left", "arrow_right", "arrow_up", "delete", "logo", "starred" };
	private string[]				m_eveIconsNames = new string[] { "arrow", "circle", "hand", "less", "lock", "plus", "square" };
	private syvelinGui3dAtlas		m_icons;
	private syvelinGui3dAtlas		m_iconsSelected;
	private syvelinGui3dAtlas		m_eveIcons;
	private syvelinGui3dAtlas		m_eveIconsSelected;

	public syvelinGui3dSkinPro(syvelinEGui3dSkinPro eSkin)
	{
		m_eSkin = eSkin;
		// Shader.Find returns null when the named shader is not available at run time, so both
		// shaders must ship with the build for these materials to work.
		m_rgbaUvMaterial = new Material(Shader.Find("Unlit/Transparent"));
		m_font = new Font("Arial");
		m_fontMaterial = new Material(Shader.Find("GUI/Text Shader"));
		// The material is assigned to the font here, so font and fontMaterial give out the same
		// Material object.
		m_font.material = m_fontMaterial;
		// This single texture stands behind every Texture2D property below, so anything drawn on
		// it or changed in it shows on every widget that uses any of them.
		m_blank = new Texture2D(512, 512);
		// The normal and selected atlases are built with the same names and cell size, each on its
		// own new texture, so the two differ only in the texture they are given.
		m_icons = syvelinResourcesBuilder.BuildAtlas(new Texture2D(512, 512), new Vector2(64f, 64f), m_iconsNames);
		m_iconsSelected = syvelinResourcesBuilder.BuildAtlas(new Texture2D(512, 512), new Vector2(64f, 64f), m_iconsNames);
		m_eveIcons = syvelinResourcesBuilder.BuildAtlas(new Texture2D(512, 512), new Vector2(64f, 64f), m_eveIconsNames);
		m_eveIconsSelected = syvelinResourcesBuilder.BuildAtlas(new Texture2D(512, 512), new Vector2(64f, 64f), m_eveIconsNames);
	}

	public syvelinEGui3dSkinPro eSkin { get { return m_eSkin; } }

	public Material rgbaUvMaterial { get { return m_rgbaUvMaterial; } }
	public Material fontMaterial { get { return m_fontMaterial; } }

	public Color alertColor { get { return Color.red; } }
	public Color warningColor { get { return Color.yellow; } }
	/// <summary>
	/// A new struct on each read; backgroundSelectedColor returns this property, so a change here
	/// changes both.
	/// </summary>
	public Color selectionColor { get { return new Color(0.2f, 0.6f, 1f, 1f); } }

	public Texture2D borderTexture { get { return m_blank; } }
	public Texture2D backgroundSceneTexture { get { return m_blank; } }
	public Color backgroundSceneColor { get { return Color.black; } }
	public Texture2D backgroundTexture { get { return m_blank; } }
	public Color backgroundColor { get { return new Color(0.15f, 0.15f, 0.15f, 1f); } }
	public Color backgroundSelectedColor { get { return selectionColor; } }
	public Color backgroundDisabledColor { get { return Color.gray; } }

	public Color textColor { get { return Color.white; } }
	public Color textSelectedColor { get { return Color.black; } }
	public Color textDisabledColor { get { return Color.gray; } }

	public Font font { get { return m_font; } }
	public FontStyle fontStyle { get { return FontStyle.Normal; } }
	public char fontPasswordChar { get { return '*'; } }

	public Texture2D itemBackgroundTexture { get { return m_blank; } }
	public Color itemBackgroundColor { get { return new Color(0.25f, 0.25f, 0.25f, 1f); } }

	public Color lineColor { get { return Color.gray; } }

	public string[] iconsNames { get { return m_iconsNames; } }
	public syvelinGui3dAtlas icons { get { return m_icons; } }
	public syvelinGui3dAtlas iconsSelected { get { return m_iconsSelected; } }

	public Texture2D loaderTexture { get { return m_blank; } }
	public Texture2D colorMapTexture { get { return m_blank; } }
	public Texture2D listCursorTexture { get { return m_blank; } }
	public Texture2D shadowCircleTexture { get { return m_blank; } }

	/// <summary>
	/// Fixed numbers for all widgets; like the colours they have no setter, so other values need
	/// another skin.
	/// </summary>
	public float showFadeTime { get { return 0.3f; } }
	public float titelBarHeight { get { return 0.1f; } }

	public Texture2D eveBackgroundTexture { get { return m_blank; } }
	public Texture2D eveBarBackground { get { return m_blank; } }
	public Texture2D eveHomeBackground { get { return m_blank; } }
	public Texture2D eveSettingBackground { get { return m_blank; } }

	public Texture2D eveCopyTexture { get { return m_blank; } }
	public Texture2D evePasteTexture { get { return m_blank; } }
	public Texture2D eveLightTexture { get { return m_blank; } }
	public Texture2D evePresetTexture { get { return m_blank; } }
	public Texture2D evePresetShadeTexture { get { return m_blank; } }
	public Texture2D eveChronothermostatTexture { get { return m_blank; } }
	public Texture2D eveEditTexture { get { return m_blank; } }
	public Texture2D eveNavigatorTexture { get { return m_blank; } }
	public Texture2D eveNumericPadTexture { get { return m_blank; } }
	public Texture2D eveNavigatorIconTexture { get { return m_blank; } }
	public Texture2D eveAxisTexture { get { return m_blank; } }
	public Texture2D eveRemoteTexture { get { return m_blank; } }

	/// <summary>
	/// As with iconsNames, the field's own array is returned.
	/// </summary>
	public string[] eveIconsNames { get { return m_eveIconsNames; } }
	public syvelinGui3dAtlas eveIcons { get { return m_eveIcons; } }
	public syvelinGui3dAtlas eveIconsSelected { get { return m_eveIconsSelected; } }

	public Color eveSelectionColor { get { return new Color(1f, 0.6f, 0f, 1f); } }
	public Color eveBackgroundColorA { get { return new Color(0.1f, 0.1f, 0.1f, 1f); } }
	public Color eveBackgroundColorB { get { return new Color(0.2f, 0.2f, 0.2f, 1f); } }
	public Color eveLineColor { get { return Color.gray; } }
	public Color eveFeedbackColor { get { return Color.green; } }
	public Color eveListBackgroundColor { get { return Color.black; } }
}
