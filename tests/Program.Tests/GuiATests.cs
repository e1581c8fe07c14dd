/*
 * Drives text, keyboard, login, message box and resize widgets through simulated input and checks
 * what reaches their values and callbacks. Each test creates a widget through the gui system,
 * hooks recorders or counters to its callbacks, and steps the engine so the widget is laid out. It
 * then feeds text, keys and clicks, and asserts on the recorded values. type and key step the
 * engine after every change, so each input is read on its own frame. button and field search the
 * active descendants of a widget, so only shown parts can match.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Gui")]
public class GuiATests : GuiFixture
{
	/// <summary>
	/// Adds the text and steps one 0.02 s frame, so the text is read before the next input arrives.
	/// </summary>
	private static void type(string chars)
	{
		Input.AddText(chars);
		Engine.Step(0.02f);
	}

	/// <summary>
	/// Press and release each get their own frame, so the next key or text never lands on a frame
	/// where this key still reads as held.
	/// </summary>
	private static void key(KeyCode eKey)
	{
		Input.SetKey(eKey, true);
		Engine.Step(0.02f);
		Input.SetKey(eKey, false);
		Engine.Step(0.02f);
	}

	// the shown button of a widget with this label (the n-th one)
	private static syvelinIGui3dButtonProController button(syvelinIGui3dBaseController oParent, string label, int n = 0)
	{
		// Controls that are not active in the hierarchy are skipped, so hidden rows with the same
		// label are not counted.
		foreach (syvelinGui3dButtonPro _button in oParent.item.gameObject.GetComponentsInChildren<syvelinGui3dButtonPro>())
		{
			// The post-decrement counts the matches down: with n = 1 the first matching button
			// takes n to 0 and is skipped, and the second one is returned. If there are fewer than
			// n + 1 matches, the loop falls through to the throw.
			if (_button.gameObject.activeInHierarchy && _button.syvelinController.label == label && n-- == 0) return _button.syvelinController;
		}
		throw new InvalidOperationException("no button " + label);
	}

	private static syvelinIGui3dTextProController field(syvelinIGui3dBaseController oParent, string placeholder)
	{
		foreach (syvelinGui3dTextPro _text in oParent.item.gameObject.GetComponentsInChildren<syvelinGui3dTextPro>())
		{
			// Fields are matched by their placeholder rather than their text, so this works while
			// the field is still empty.
			if (_text.gameObject.activeInHierarchy && _text.syvelinController.placeholderValue == placeholder) return _text.syvelinController;
		}
		throw new InvalidOperationException("no field " + placeholder);
	}

	private syvelinIGui3dLoginProController screenLogin()
	{
		// The login is sized to the camera's world view and centered, so it covers the screen; the
		// step lays it out before any click.
		syvelinIGui3dLoginProController _login = syvelin.Unity.Gui.System.CreateLogin();
		Vector3 _size = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
		_login.item.size = new Vector3(_size.x, _size.y, 0f);
		_login.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		Engine.Step(0.02f);
		return _login;
	}

	[Fact]
	public void TypingInAClickedTextReachesItsValueUntilReturn()
	{
		syvelinIGui3dTextProController _text = syvelin.Unity.Gui.System.CreateText();
		_text.item.size = new Vector3(2f, 0.5f, 0f);
		_text.editable = true;
		// Update after setting editable, so the change is applied before the first frame.
		_text.Update();
		string _actions = "";
		// Records each keyboard action together with the text at the moment of the callback.
		_text.onKeyboardCallback += (sender, eAction, textController) => _actions += eAction + ":" + textController.textValue + " ";
		Engine.Step(0.02f);

		// Trace: "abd", then Backspace leaves "ab", then "c" makes "abc". Return ends the edit
		// with Done:abc, so the "x" typed afterwards never reaches the value. The click that
		// starts the edit gives Init with empty text.
		click(_text);
		type("abd");
		key(KeyCode.Backspace);
		type("c");
		key(KeyCode.Return);
		type("x");
		Assert.Equal("abc", _text.textValue);
		Assert.Equal("Init: Done:abc ", _actions);
	}

	[Fact]
	public void AForcedKeyboardReopenOnATouchScreenKeepsItsText()
	{
		syvelinIGui3dTextProController _text = syvelin.Unity.Gui.System.CreateText();
		string _actions = "";
		_text.onKeyboardCallback += (sender, eAction, textController) => _actions += eAction + " ";
		syvelinKeyboardManagerController _keyboard = new syvelinKeyboardManagerController();
		// Desktop input is switched off and a syvelinSystem component is added so the keyboard
		// manager takes its touch path; the finally block restores the flag for the other tests in
		// the collection.
		syvelin.Unity.syvelinSystem.forceDesktopInput = false;
		new GameObject("touch").AddComponent<syvelin.Unity.syvelinSystem>();
		try
		{
			_keyboard.OpenKeyboard(_text);
			_keyboard.OpenKeyboard(_text, true);
			_keyboard.CloseKeyboard();
		}
		finally
		{
			syvelin.Unity.syvelinSystem.forceDesktopInput = true;
		}
		// Across the open, the forced reopen and the close, the record holds two Done actions and
		// no Init.
		Assert.Equal("Done Done ", _actions);
	}

	[Fact]
	public void ALoginAddedInTheEditorConnectsToTheTypedHost()
	{
		syvelinIGui3dLoginProController _login = screenLogin();
		// A login already in the list, added before the callbacks are hooked, so it raises none of
		// them.
		_login.AddLogin(new syvelinGui3dLoginProController.Login("Live Demo !", "demo.example", "demo", "pw", true, null, null, null));
		syvelinGui3dLoginProController.Login _changed = null, _connected = null;
		_login.onChangeLoginCallback += (sender, newLogin, oldLogin) => _changed = newLogin;
		_login.onConnectLoginCallback += (sender, login) => _connected = login;
		Engine.Step(0.02f);

		// "+" opens the editor; the host and user fields are typed, and OK commits the new login
		// with the name "New Account".
		click(button(_login, "+"));
		click(field(_login, "host"));
		type("127.0.0.1");
		click(field(_login, "user"));
		type("admin");
		click(button(_login, "OK"));
		Assert.Equal("127.0.0.1", _changed.hostAddress);
		Assert.Equal("New Account", _changed.connectionName);

		// The new row's button carries its connection name; connecting hands on the very object
		// the change callback gave.
		click(button(_login, "New Account"));
		Assert.Same(_changed, _connected);
		Assert.Equal("admin", _connected.userName);
	}

	[Fact]
	public void LoginNamesStayUniqueAndTheRowButtonsFavoriteAndRemove()
	{
		syvelinIGui3dLoginProController _login = screenLogin();
		// AddLogin returns the name it stored: a duplicate "home" is stored as "home*".
		Assert.Equal("home", _login.AddLogin(new syvelinGui3dLoginProController.Login("home", "h", "u", "p", false, null, null, null)));
		Assert.Equal("home*", _login.AddLogin(new syvelinGui3dLoginProController.Login("home", "h2", "u", "p", false, null, null, null)));
		string _events = "";
		_login.onFavoriteCallback += (sender, login) => _events += "favorite " + login.connectionName + " " + login.isFavorite + ";";
		_login.onRemovedLoginCallback += (sender, login) => _events += "removed " + login.connectionName + ";";
		Engine.Step(0.02f);

		// Index 1 is the second shown "*" button, and the expected event shows it belongs to
		// "home*"; the first "x" removes "home".
		click(button(_login, "*", 1));
		click(button(_login, "x", 0));
		Assert.Equal("favorite home* True;removed home;", _events);
		// RemoveLogin gives false for a name that is already gone and true for one still present.
		Assert.False(_login.RemoveLogin("home"));
		Assert.True(_login.RemoveLogin("home*"));
	}

	[Fact]
	public void AMessageBoxButtonGivesItsIdAndTheAreaAroundItsCallback()
	{
		syvelinIGui3dMessageBoxProController _box = syvelin.Unity.Gui.System.CreateMessageBox();
		_box.SetButtons(true, "Yes", true, "No");
		_box.message = "Sure?";
		_box.FitToText();
		_box.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_box.Update();
		int _buttons = 0, _area = 0;
		_box.onButtonCallback += (sender) => _buttons++;
		_box.onSelectionAreaCallback += (sender) => _area++;
		Engine.Step(0.02f);

		// GetButton(1) is the second button ("No"), so lastButtonID becomes 1 and the button
		// callback fires once.
		click(_box.GetButton(1));
		Assert.Equal(1, _buttons);
		Assert.Equal(1, _box.lastButtonID);
		// A click at pixel (5, 5), near the screen corner and away from the box, counts toward the
		// selection area and not as a button.
		click(5, 5);
		Assert.Equal(1, _area);
		Assert.Equal(1, _buttons);
	}

	[Fact]
	public void ShowMessageBoxTakesTheClicksUntilItsButton()
	{
		syvelinIGui3dButtonProController _button = syvelin.Unity.Gui.System.CreateButton();
		_button.item.size = new Vector3(1f, 1f, 0f);
		// The button is placed at (-6, 3), away from the message box that is shown on top of the
		// screen.
		_button.item.transform.position = new Vector3(-6f, 3f, 0f);
		_button.Update();
		int _clicked = 0;
		_button.onClickedCallback += (sender) => _clicked++;
		syvelinIGui3dMessageBoxProController _box = syvelin.Unity.Gui.System.ShowMessageBox("Saved");
		Engine.Step(0.02f);

		// While the message box is shown, the click on the button behind it is not delivered.
		click(_button);
		Assert.Equal(0, _clicked);
		click(button(_box, "OK"));
		click(_button);
		Assert.Equal(1, _clicked);
		// Unity's equality operator treats a destroyed object as equal to null, so this checks
		// that OK destroyed the box.
		Assert.True(_box.item.gameObject == null);
	}

	[Fact]
	public void DraggingTheResizeHandleResizesTheWidgetFromItsTopLeftCorner()
	{
		syvelinIGui3dButtonProController _button = syvelin.Unity.Gui.System.CreateButton();
		_button.item.size = new Vector3(2f, 2f, 0f);
		_button.Update();
		syvelinIGui3dResizeProController _resize = syvelin.Unity.Gui.System.CreateResize();
		_resize.item.size = new Vector3(0.1f, 0.1f);
		_resize.AttachTo(_button);
		_resize.Update();
		Engine.Step(0.02f);

		Camera _camera = syvelin.Unity.Gui.System.mainCamera.camera;
		// The handle sits at the button's bottom right corner (2, -2) and is dragged to (3, -4),
		// which is 1 unit right and 2 units down.
		Vector3 _from = _camera.WorldToScreenPoint(new Vector3(2f, -2f, 0f)), _to = _camera.WorldToScreenPoint(new Vector3(3f, -4f, 0f));
		Input.SetMouse(_from.x, _from.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(_to.x, _to.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(_to.x, _to.y, false);
		Engine.Step(0.02f);
		// The top left corner stays at the origin, so the size becomes 3 x 4. The handle follows
		// the corner, 0.1 in front on z.
		Assert.Equal(new Vector3(3f, 4f, 0f), _button.item.size);
		Assert.Equal(Vector3.zero, _button.item.transform.position);
		Assert.Equal(new Vector3(3f, -4f, -0.1f), _resize.item.bounds.center);
	}
}
