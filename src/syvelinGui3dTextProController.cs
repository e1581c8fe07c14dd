using UnityEngine;

//
//  Editable text: a background and a text with its placeholder; a click hands the text to the keyboard manager,
//  that types into textValue until Return or Escape, each step handed to onKeyboardCallback
//
public class syvelinGui3dTextProController : syvelinIGui3dTextProController
{
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	private float							m_zHeight = -0.001f;
	private syvelinKeyboardManagerEvent		m_onKeyboardCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// color of the background
	/// </summary>
	public Color backgroundColor { get { return m_item.mesh.color; } set { m_item.mesh.color = value; } }

	/// <summary>
	/// color of the text
	/// </summary>
	public Color textColor { get { return m_text.color; } set { m_text.color = value; } }

	/// <summary>
	/// the text typed
	/// </summary>
	public string textValue { get { return m_text.text; } set { m_text.text = value; } }

	/// <summary>
	/// color of the placeholder
	/// </summary>
	public Color placeholderColor { get { return m_text.colorPlaceholder; } set { m_text.colorPlaceholder = value; } }

	/// <summary>
	/// text shown while the text is empty
	/// </summary>
	public string placeholderValue { get { return m_text.textPlaceholder; } set { m_text.textPlaceholder = value; m_text.Update(); } }

	/// <summary>
	/// a click opens the keyboard
	/// </summary>
	public bool editable { get { return m_text.editable; } set { m_text.editable = value; } }

	/// <summary>
	/// keyboard opened (Init) and closed (Done)
	/// </summary>
	public syvelinKeyboardManagerEvent onKeyboardCallback { get { return m_onKeyboardCallback; } set { m_onKeyboardCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.itemBackgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = transparency; };
		m_item.selectionCallbacks.onClickedCallback += on_clicked;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "text";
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
	}

	private void on_clicked(syvelinSelectionManager.SelectionData oData)
	{
		if (!m_text.editable)
		{
			return;
		}
		syvelinIKeyboardManagerController _keyboard = keyboard();
		_keyboard.secure = m_text.password;
		_keyboard.OpenKeyboard(this);
		if (m_onKeyboardCallback != null) m_onKeyboardCallback(_keyboard, syvelinKeyboardManagerController.EKeybordAction.Init, this);
	}

	// the keyboard manager of the gui, made on its behaviour the first time
	private static syvelinIKeyboardManagerController keyboard()
	{
		GameObject _object = syvelin.Unity.Gui.System.behaviour.gameObject;
		syvelinKeyboardManager _manager = _object.GetComponent<syvelinKeyboardManager>();
		if (_manager == null)
		{
			_manager = _object.AddComponent<syvelinKeyboardManager>();
			_manager.syvelinController.onKeyboardCallback = on_keyboard;
		}
		return _manager.syvelinController;
	}

	// Return or Escape ends the typing: the keyboard hands Done to the text
	private static void on_keyboard(syvelinIKeyboardManagerController sender, syvelinKeyboardManagerController.EKeybordAction eAction, syvelinIGui3dTextProController textController)
	{
		sender.CloseKeyboard(true);
	}
}
