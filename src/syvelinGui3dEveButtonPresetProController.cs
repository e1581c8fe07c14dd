/*
 * Wraps a button pro so it can act as a preset button: label, toggle, selection, disabled and
 * long-down state, plus Update and Draw, are passed straight to the inner button. onAwake starts
 * the inner button and then hooks each of its events, so the preset's own callback, if set, is
 * raised with the preset as sender. The gfx state event also converts the button's state to
 * EGfxState.
 */
using UnityEngine;

//
//  Eve preset button: a button pro that keeps the brightness of its preset colour in shadeAlpha;
//  the button's events are handed on with the preset button as sender
//
public class syvelinGui3dEveButtonPresetProController : syvelinIGui3dEveButtonPresetProController
{
	/// <summary>
	/// Filled by casting the inner button's state by its number, so each member's meaning depends
	/// on its position here: DEFAULT is 0 and Disable is 4.
	/// </summary>
	public enum EGfxState
	{
		DEFAULT,
		NotSelected,
		Selected,
		LongDown,
		Disable
	}

	/// <summary>
	/// The inner button that does all the work; it is built with this controller but only started
	/// by onAwake.
	/// </summary>
	private syvelinGui3dButtonProController		m_button = new syvelinGui3dButtonProController();
	private float								m_shadeAlpha = 1.0f;

	/// <summary>
	/// The preset's own handlers, kept apart from the inner button's so that they receive the
	/// preset, not the inner button, as sender.
	/// </summary>
	private syvelinGui3dButtonPresetProEvent		m_onDownCallback;
	private syvelinGui3dButtonPresetProEvent		m_onLongDownCallback;
	private syvelinGui3dButtonPresetProEvent		m_onClickedCallback;
	private syvelinGui3dButtonPresetProEvent		m_onLostClickCallback;
	private syvelinGui3dButtonPresetProEvent		m_onUpCallback;
	private syvelinGui3dButtonPresetProEvent		m_onSelectCallback;
	private syvelinGui3dButtonPresetProEvent		m_onDisableCallback;
	private syvelinGui3dButtonPresetProGfxEvent	m_onGfxStateCallback;

	public syvelinIGui3dItem item { get { return m_button.item; } }
	public syvelinIGui3dMeshText text { get { return m_button.text; } }
	public float zHeight { get { return m_button.zHeight; } }

	public string label { get { return m_button.label; } set { m_button.label = value; } }
	public bool toggle { get { return m_button.toggle; } set { m_button.toggle = value; } }
	public bool selected { get { return m_button.selected; } set { m_button.selected = value; } }
	public bool disable { get { return m_button.disable; } set { m_button.disable = value; } }
	public bool longDown { get { return m_button.longDown; } set { m_button.longDown = value; } }
	/// <summary>
	/// Brightness of the preset colour, the button itself shows it at full brightness
	/// </summary>
	public float shadeAlpha { get { return m_shadeAlpha; } set { m_shadeAlpha = value; } }

	public syvelinGui3dButtonPresetProEvent onDownCallback { get { return m_onDownCallback; } set { m_onDownCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onLongDownCallback { get { return m_onLongDownCallback; } set { m_onLongDownCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onClickedCallback { get { return m_onClickedCallback; } set { m_onClickedCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onLostClickCallback { get { return m_onLostClickCallback; } set { m_onLostClickCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onUpCallback { get { return m_onUpCallback; } set { m_onUpCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onSelectCallback { get { return m_onSelectCallback; } set { m_onSelectCallback = value; } }
	public syvelinGui3dButtonPresetProEvent onDisableCallback { get { return m_onDisableCallback; } set { m_onDisableCallback = value; } }
	public syvelinGui3dButtonPresetProGfxEvent onGfxStateCallback { get { return m_onGfxStateCallback; } set { m_onGfxStateCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		// The inner button is started first. Its callbacks are then set with = rather than +=, so
		// any handler it already had is replaced by the relays below.
		m_button.onAwake(behaviour);
		// Each relay reads the preset's field when the event fires, so a callback set on the
		// preset after onAwake is still reached, and a null one is skipped.
		m_button.onDownCallback = (sender) => { if (m_onDownCallback != null) m_onDownCallback(this); };
		m_button.onLongDownCallback = (sender) => { if (m_onLongDownCallback != null) m_onLongDownCallback(this); };
		m_button.onClickedCallback = (sender) => { if (m_onClickedCallback != null) m_onClickedCallback(this); };
		m_button.onLostClickCallback = (sender) => { if (m_onLostClickCallback != null) m_onLostClickCallback(this); };
		m_button.onUpCallback = (sender) => { if (m_onUpCallback != null) m_onUpCallback(this); };
		m_button.onSelectCallback = (sender) => { if (m_onSelectCallback != null) m_onSelectCallback(this); };
		m_button.onDisableCallback = (sender) => { if (m_onDisableCallback != null) m_onDisableCallback(this); };
		m_button.onGfxStateCallback = (sender, eState) => { if (m_onGfxStateCallback != null) m_onGfxStateCallback(this, (EGfxState)eState); };
	}

	public void onDestroy()
	{
		m_button.onDestroy();
	}

	public void Update()
	{
		m_button.Update();
	}

	public void Draw()
	{
		m_button.Draw();
	}
}
