/*
 * Runs a button state machine on a gui item. onAwake hooks the item's down, up, clicked and lost
 * selection events to private handlers and adds a label child. The handlers keep press and
 * long-press flags, may start a timed coroutine on the owning behaviour, flip selected on toggle
 * buttons, and then call the user callbacks with the button as sender. Draw reduces the flags to
 * one graphic state and reports it through onGfxStateCallback, which is left to do the visuals.
 */
using System.Collections;
using UnityEngine;

//
//  Button: a background mesh and a label; down, long down, up, clicked and lost click,
//  toggle and selected, disable; each graphic state is handed to onGfxStateCallback
//
public class syvelinGui3dButtonProController : syvelinIGui3dButtonProController
{
	public enum EGfxState
	{
		DEFAULT,
		NotSelected,
		Selected,
		LongDown,
		Disable
	}

	// seconds that the button stays down before a long down
	public static float longDownTime = 1.0f;

	private MonoBehaviour					m_behaviour;
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	private float							m_zHeight = -0.001f;
	private bool							m_toggle;
	private bool							m_selected;
	private bool							m_disable;
	/// <summary>
	/// m_longDown turns the long-press feature on. m_isLongDown records that the current press has
	/// reached it.
	/// </summary>
	private bool							m_longDown;
	/// <summary>
	/// True from an accepted down until the next up or lost.
	/// </summary>
	private bool							m_isDown;
	private bool							m_isLongDown;

	private syvelinGui3dButtonProEvent		m_onDownCallback;
	private syvelinGui3dButtonProEvent		m_onLongDownCallback;
	private syvelinGui3dButtonProEvent		m_onClickedCallback;
	private syvelinGui3dButtonProEvent		m_onLostClickCallback;
	private syvelinGui3dButtonProEvent		m_onUpCallback;
	private syvelinGui3dButtonProEvent		m_onSelectCallback;
	private syvelinGui3dButtonProEvent		m_onDisableCallback;
	private syvelinGui3dButtonProGfxEvent	m_onGfxStateCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public string label { get { return m_text.text; } set { m_text.text = value; } }
	public bool toggle { get { return m_toggle; } set { m_toggle = value; } }
	public bool longDown { get { return m_longDown; } set { m_longDown = value; } }

	public bool selected
	{
		get { return m_selected; }
		set
		{
			// Setting the same value returns early, so onSelectCallback does not fire.
			if (m_selected == value)
			{
				return;
			}
			// drawn on the next press only: the Eve rows restyle their buttons themselves when they set it
			m_selected = value;
			if (m_onSelectCallback != null) m_onSelectCallback(this);
		}
	}

	public bool disable
	{
		get { return m_disable; }
		set
		{
			if (m_disable == value)
			{
				return;
			}
			m_disable = value;
			Draw();
			if (m_onDisableCallback != null) m_onDisableCallback(this);
		}
	}

	public syvelinGui3dButtonProEvent onDownCallback { get { return m_onDownCallback; } set { m_onDownCallback = value; } }
	public syvelinGui3dButtonProEvent onLongDownCallback { get { return m_onLongDownCallback; } set { m_onLongDownCallback = value; } }
	public syvelinGui3dButtonProEvent onClickedCallback { get { return m_onClickedCallback; } set { m_onClickedCallback = value; } }
	public syvelinGui3dButtonProEvent onLostClickCallback { get { return m_onLostClickCallback; } set { m_onLostClickCallback = value; } }
	public syvelinGui3dButtonProEvent onUpCallback { get { return m_onUpCallback; } set { m_onUpCallback = value; } }
	public syvelinGui3dButtonProEvent onSelectCallback { get { return m_onSelectCallback; } set { m_onSelectCallback = value; } }
	public syvelinGui3dButtonProEvent onDisableCallback { get { return m_onDisableCallback; } set { m_onDisableCallback = value; } }
	public syvelinGui3dButtonProGfxEvent onGfxStateCallback { get { return m_onGfxStateCallback; } set { m_onGfxStateCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		m_behaviour = behaviour;
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = transparency; };
		m_item.selectionCallbacks.onDownCallback += on_down;
		m_item.selectionCallbacks.onUpCallback += on_up;
		m_item.selectionCallbacks.onClickedCallback += on_clicked;
		m_item.selectionCallbacks.onLostCallback += on_lost;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
		Draw();
	}

	public void Draw()
	{
		// Priority is Disable, then LongDown, then Selected (set or held down), then NotSelected.
		// For example, a disabled selected button reports Disable.
		EGfxState _eState = EGfxState.NotSelected;
		if (m_disable)
		{
			_eState = EGfxState.Disable;
		}
		else if (m_isLongDown)
		{
			_eState = EGfxState.LongDown;
		}
		else if (m_selected || m_isDown)
		{
			_eState = EGfxState.Selected;
		}
		if (m_onGfxStateCallback != null)
		{
			// DEFAULT goes out before the real state on every Draw. Without a handler nothing is
			// reported.
			m_onGfxStateCallback(this, EGfxState.DEFAULT);
			m_onGfxStateCallback(this, _eState);
		}
	}

	private void on_down(syvelinSelectionManager.SelectionData oData)
	{
		// A disabled button ignores down, so m_isDown stays false and the matching up is dropped
		// too.
		if (m_disable)
		{
			return;
		}
		m_isDown = true;
		m_isLongDown = false;
		if (m_longDown)
		{
			// The coroutine is not stopped on release. It checks m_isDown and m_longDown again
			// after the wait.
			m_behaviour.StartCoroutine(co_long_down());
		}
		Draw();
		if (m_onDownCallback != null) m_onDownCallback(this);
	}

	private void on_up(syvelinSelectionManager.SelectionData oData)
	{
		// Up only counts after an accepted down, so an up following a lost event or a disabled
		// down is ignored.
		if (!m_isDown)
		{
			return;
		}
		m_isDown = false;
		Draw();
		if (m_onUpCallback != null) m_onUpCallback(this);
	}

	private void on_clicked(syvelinSelectionManager.SelectionData oData)
	{
		if (m_disable)
		{
			return;
		}
		// A click that ends a long press is swallowed: the state is cleared and redrawn, and
		// neither toggle nor onClickedCallback runs.
		if (m_isLongDown)
		{
			m_isLongDown = false;
			Draw();
			return;
		}
		if (m_toggle)
		{
			// This goes through the selected setter, so onSelectCallback fires before
			// onClickedCallback.
			selected = !m_selected;
		}
		if (m_onClickedCallback != null) m_onClickedCallback(this);
	}

	private void on_lost(syvelinSelectionManager.SelectionData oData)
	{
		// Lost resets both press flags even when the button is disabled.
		m_isDown = false;
		m_isLongDown = false;
		Draw();
		if (m_onLostClickCallback != null) m_onLostClickCallback(this);
	}

	private IEnumerator co_long_down()
	{
		yield return new WaitForSeconds(longDownTime);
		if (m_isDown && m_longDown)
		{
			// This is reached only while still held with long press enabled. The click that
			// follows is then swallowed by on_clicked.
			m_isLongDown = true;
			Draw();
			if (m_onLongDownCallback != null) m_onLongDownCallback(this);
		}
	}
}
