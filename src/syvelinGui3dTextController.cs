/*
 * Makes a text field that, when editable and clicked, opens the platform keyboard through
 * syvelinSystem and mirrors what is typed into the mesh text. on_keyboard receives each keyboard
 * action: Active copies the text and fires the change callback, Done and DoneWithoutConfirm copy
 * it and end the edit, and Cancel leaves the text as it was. The static currentCursorTextObject
 * marks the field being edited, from the click until the keyboard ends or the field is destroyed.
 * UpdateCursorPulse fades the text by accumulated time each time it is called.
 */
using UnityEngine;

/// <summary>
/// Each callback receives the controller whose edit began, changed, ended or was cancelled.
/// </summary>
public delegate void syvelinTextOnEditBeginCallback(syvelinIGui3dTextController oCtrl);
public delegate void syvelinTextOnEditChangeCallback(syvelinIGui3dTextController oCtrl);
public delegate void syvelinTextOnEditEndCallback(syvelinIGui3dTextController oCtrl);
public delegate void syvelinTextOnEditCancelCallback(syvelinIGui3dTextController oCtrl);

//
//  Editable text: a click opens the keyboard of syvelinSystem, each change is shown in the text
//  and handed on as edit begin, change, end and cancel
//
public class syvelinGui3dTextController : syvelinIGui3dTextController
{
	// the text being edited, that the camera follows while the keyboard is open
	public static syvelinIGui3dTextController currentCursorTextObject;

	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private float								m_zHeight = -0.001f;
	/// <summary>
	/// Angle accumulated by UpdateCursorPulse; it only grows and is never reset.
	/// </summary>
	private float								m_cursorDelta;
	/// <summary>
	/// Read in on_clicked and passed to the keyboard when it opens.
	/// </summary>
	private TouchScreenKeyboardType				m_keyboadType = TouchScreenKeyboardType.Default;
	/// <summary>
	/// Also copied into the text's password flag on every Update.
	/// </summary>
	private bool								m_keyboadSecure;
	private bool								m_keyboadAlert;
	private bool								m_keyboadAutoCorrection = true;
	private syvelinTextOnEditBeginCallback		m_onEditBeginCallback;
	private syvelinTextOnEditChangeCallback		m_onEditChangeCallback;
	private syvelinTextOnEditEndCallback		m_onEditEndCallback;
	private syvelinTextOnEditCancelCallback		m_onEditCancelCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public TouchScreenKeyboardType keyboadType { get { return m_keyboadType; } set { m_keyboadType = value; } }
	public bool keyboadSecure { get { return m_keyboadSecure; } set { m_keyboadSecure = value; } }
	public bool keyboadAlert { get { return m_keyboadAlert; } set { m_keyboadAlert = value; } }
	public bool keyboadAutoCorrection { get { return m_keyboadAutoCorrection; } set { m_keyboadAutoCorrection = value; } }

	public syvelinTextOnEditBeginCallback onEditBeginCallback { get { return m_onEditBeginCallback; } set { m_onEditBeginCallback = value; } }
	public syvelinTextOnEditChangeCallback onEditChangeCallback { get { return m_onEditChangeCallback; } set { m_onEditChangeCallback = value; } }
	public syvelinTextOnEditEndCallback onEditEndCallback { get { return m_onEditEndCallback; } set { m_onEditEndCallback = value; } }
	public syvelinTextOnEditCancelCallback onEditCancelCallback { get { return m_onEditCancelCallback; } set { m_onEditCancelCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		// These lambdas use m_text, which is created further down in this method.
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_text.gameObject.layer = oObject.layer; };
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = transparency; };
		m_item.selectionCallbacks.onClickedCallback += on_clicked;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "text";
		// Starts editable; on_clicked checks this flag on each click.
		m_text.editable = true;
		m_text.anchor = TextAnchor.MiddleLeft;
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = oObj.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = oObj.layer;
	}

	public void onDestroy()
	{
		// Clears the shared marker only if it still points at this field, so destroying another
		// field does not drop the current edit.
		if (currentCursorTextObject == this)
		{
			currentCursorTextObject = null;
		}
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		m_text.containerSize = m_item.size;
		// Masks the text whenever keyboadSecure is set, also outside editing.
		m_text.password = m_keyboadSecure;
		m_text.Update();
		m_item.mesh.Update();
	}

	// pulses the text of the cursor while it is edited
	public void UpdateCursorPulse(float speed)
	{
		// Example: at speed 2, after 0.785 s the angle is about 1.57, sin is 1 and transparency is
		// 1; at angle 0 or π it is 0.5, so the text swings between 0.5 and 1.
		m_cursorDelta += Time.deltaTime * speed;
		m_text.transparency = 0.5f + 0.5f * Mathf.Abs(Mathf.Sin(m_cursorDelta));
	}

	private void on_clicked(syvelinSelectionManager.SelectionData oData)
	{
		if (!m_text.editable)
		{
			return;
		}
		// The marker is set before the keyboard opens and before the begin callback runs.
		currentCursorTextObject = this;
		// The keyboard starts from the current text and placeholder; on_keyboard receives every
		// later action.
		syvelin.Unity.syvelinSystem.OpenTouchScreenKeyboard(on_keyboard, m_text.text, m_text.textPlaceholder, m_keyboadType, m_keyboadSecure, m_keyboadAlert, false, m_keyboadAutoCorrection);
		if (m_onEditBeginCallback != null) m_onEditBeginCallback(this);
	}

	private void on_keyboard(syvelin.Unity.syvelinSystem.EKeybordAction eAction, string strText)
	{
		switch (eAction)
		{
			case syvelin.Unity.syvelinSystem.EKeybordAction.Active:
				// Active carries the text so far; it is shown and handed to the change callback.
				m_text.text = strText;
				if (m_onEditChangeCallback != null) m_onEditChangeCallback(this);
				break;
			case syvelin.Unity.syvelinSystem.EKeybordAction.Done:
			case syvelin.Unity.syvelinSystem.EKeybordAction.DoneWithoutConfirm:
				m_text.text = strText;
				// Restores the item's transparency, which undoes any fade left by
				// UpdateCursorPulse, and clears the marker before the end callback.
				m_text.transparency = m_item.transparency;
				currentCursorTextObject = null;
				if (m_onEditEndCallback != null) m_onEditEndCallback(this);
				break;
			case syvelin.Unity.syvelinSystem.EKeybordAction.Cancel:
				// Cancel keeps the text from before the edit and only ends the pulse and the
				// marker.
				m_text.transparency = m_item.transparency;
				currentCursorTextObject = null;
				if (m_onEditCancelCallback != null) m_onEditCancelCallback(this);
				break;
		}
	}
}
