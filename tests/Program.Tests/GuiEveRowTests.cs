/*
 * Builds the Eve rows and controls one at a time, sized and placed like a row on screen, and
 * drives them with mouse presses on their named child parts and with typed text. The checks cover
 * values, callbacks, layers, transparency and animation. The row helper reaches each component's
 * controller through reflection, sizes the row, centres it and steps once. The screen helpers turn
 * a part's collider, or a row's left quarter, into a screen point for press and click. Several
 * tests build their controls through the msTest factories instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The Eve rows as msTest builds them (a gui object with the row component, sized to a row) and
// driven by clicks on their own buttons
[Collection("Gui")]
public class GuiEveRowTests : GuiFixture
{
	/// <summary>
	/// Works for any row component with a public syvelinController property; reflection is used
	/// because that property's type differs from row to row.
	/// </summary>
	private T row<T>() where T : MonoBehaviour
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		T _row = _object.AddComponent<T>();
		syvelinIGui3dBaseController _controller = (syvelinIGui3dBaseController)typeof(T).GetProperty("syvelinController").GetValue(_row);
		// The width is the camera's world width less one row height, plus a quarter row height, so
		// the row is 0.75 row heights narrower than the view.
		float _w = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
		_controller.item.size = new Vector3(_w + msUtility.CalculateHeightRow(0) / 4, msUtility.CalculateHeightRow(0), 0f);
		_controller.item.layer = syvelin.Unity.Gui.System.mainLayerID;
		_controller.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_controller.Update();
		Engine.Step(0.02f);
		return _row;
	}

	/// <summary>
	/// Aims at the centre of the part's BoxCollider, so every part clicked this way must carry one.
	/// </summary>
	private static Vector3 screen(Transform child)
	{
		return syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(child.GetComponent<BoxCollider>().bounds.center);
	}

	/// <summary>
	/// Transform.Find with a plain name searches only direct children, so the names given must
	/// match child names exactly.
	/// </summary>
	private static Transform child(syvelinIGui3dBaseController oCtrl, string name)
	{
		return oCtrl.item.transform.Find(name);
	}

	/// <summary>
	/// Each press is its own engine step, so a press can be held across further steps, as the pulse
	/// and long-down tests do.
	/// </summary>
	private static void press(Vector3 point, bool down)
	{
		Input.SetMouse(point.x, point.y, down);
		Engine.Step(0.02f);
	}

	private static void click(Vector3 point)
	{
		press(point, true);
		press(point, false);
	}

	[Fact]
	public void ClickOnTheSwitchTurnsItOverAndTellsTheRow()
	{
		syvelinIGui3dEveRowSwitchProController _switch = row<syvelinGui3dEveRowSwitchPro>().syvelinController;
		int _changed = 0;
		_switch.onValueChangeCallback += (sender) => _changed++;

		// Each click on the switch's button flips its value and fires the callback: true, then
		// false, and a count of 2.
		click(screen(child(_switch, "button")));
		Assert.True(_switch.GetValue());
		click(screen(child(_switch, "button")));
		Assert.False(_switch.GetValue());
		Assert.Equal(2, _changed);
	}

	[Fact]
	public void RowClickCountsOnlyInTheLeftPartOfTheRow()
	{
		syvelinIGui3dEveRowSwitchProController _switch = row<syvelinGui3dEveRowSwitchPro>().syvelinController;
		int _clicked = 0;
		_switch.baseItemRow.onClickedCallback += (sender) => _clicked++;
		Bounds _bounds = _switch.item.bounds;
		Camera _camera = syvelin.Unity.Gui.System.mainCamera.camera;

		// A point a quarter across the row must fire the row's callback; one three quarters across
		// must not.
		click(_camera.WorldToScreenPoint(new Vector3(_bounds.min.x + _bounds.size.x * 0.25f, _bounds.center.y, _bounds.center.z)));
		Assert.Equal(1, _clicked);
		click(_camera.WorldToScreenPoint(new Vector3(_bounds.min.x + _bounds.size.x * 0.75f, _bounds.center.y, _bounds.center.z)));
		Assert.Equal(1, _clicked);
	}

	[Fact]
	public void PulseIsOnWhileHeldDown()
	{
		syvelinIGui3dEveRowPulseProController _pulse = row<syvelinGui3dEveRowPulsePro>().syvelinController;
		List<bool> _values = new List<bool>();
		_pulse.onValueChangeCallback += (sender) => _values.Add(sender.GetValue());

		// The pulse is true only between press and release. The callback must see true on the
		// press and false on the release, in that order.
		Vector3 _point = screen(child(_pulse, "_pulse"));
		press(_point, true);
		Assert.True(_pulse.GetValue());
		press(_point, false);
		Assert.Equal(new[] { true, false }, _values);
	}

	[Fact]
	public void LockOpensOnlyWithTheRightPassword()
	{
		syvelinIGui3dEveRowLockProController _lock = row<syvelinGui3dEveRowLockPro>().syvelinController;
		// The password is given as the MD5 hash of "1234".
		_lock.password = msUtility.CalculateMD5Hash("1234");
		int _changed = 0, _blink = 0;
		_lock.onValueChangeCallback += (sender) => _changed++;
		_lock.onStartAnimationCallback += (sender) => _blink++;

		// Each try opens the lock's entry by clicking its button, types a code, and confirms with
		// Return over separate steps. The wrong code 9999 must start one animation and change
		// nothing; the right code must change the value once and open the lock.
		foreach (string _typed in new[] { "9999", "1234" })
		{
			click(screen(child(_lock, "_lockButton")));
			Input.AddText(_typed);
			Engine.Step(0.02f);
			Input.SetKey(KeyCode.Return, true);
			Engine.Step(0.02f);
			Input.SetKey(KeyCode.Return, false);
			Engine.Step(0.02f);
		}
		Assert.Equal(1, _blink);
		Assert.Equal(1, _changed);
		Assert.True(_lock.GetValue());
	}

	[Fact]
	public void TunerPlusStepsTheValueUpToItsMaximum()
	{
		syvelinIGui3dEveRowTunerProController _tuner = row<syvelinGui3dEveRowTunerPro>().syvelinController;
		_tuner.minValue = 5f;
		_tuner.maxValue = 21f;
		_tuner.increment = 0.5f;
		_tuner.measurementUnit = "C";
		// SetValue takes text that includes the unit.
		_tuner.SetValue("20C");
		int _changed = 0;
		_tuner.onValueChangeCallback += (sender) => _changed++;

		// Each right-button click adds 0.5: 20 becomes 20.5, then 21. The third click must keep
		// 21, the maximum, yet the change count must still reach 3.
		click(screen(child(_tuner, "_buttonRight")));
		Assert.Equal(20.5f, _tuner.GetValue());
		click(screen(child(_tuner, "_buttonRight")));
		click(screen(child(_tuner, "_buttonRight")));
		Assert.Equal(21f, _tuner.GetValue());
		Assert.Equal(3, _changed);
	}

	[Fact]
	public void PresetLongDownReachesTheMatrixWithThePresetAsSender()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinIGui3dEveButtonMatrixProController _matrix = _object.AddComponent<syvelinGui3dEveButtonMatrixPro>().syvelinController;
		_matrix.item.size = new Vector3(6f, 2f, 0f);
		_matrix.CreateMatrix(6, 2);
		_matrix.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		Engine.Step(0.02f);
		int _saved = -1;
		// Every button gets long-down and the same callback, so GetButtonID of the sender tells
		// which button fired.
		for (int i = 0; i < _matrix.count; i++)
		{
			_matrix.GetButton(i).longDown = true;
			_matrix.GetButton(i).onLongDownCallback += (sender) => _saved = _matrix.GetButtonID(sender);
		}

		Vector3 _point = screen(child(_matrix, "button7"));
		press(_point, true);
		// The press is held in 0.1 s steps until 0.2 s past longDownTime, so long-down fires
		// before the release.
		for (float _t = 0f; _t < syvelinGui3dButtonProController.longDownTime + 0.2f; _t += 0.1f) Engine.Step(0.1f);
		press(_point, false);
		Assert.Equal(7, _saved);
	}

	[Fact]
	public void EveDaysInEditModeSelectMoreDaysAndTellOnDaysChange()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinIGui3dEveDaysProController _days = _object.AddComponent<syvelinGui3dEveDaysPro>().syvelinController;
		_days.item.size = new Vector3(7f, 1f, 0f);
		_days.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_days.Update();
		Engine.Step(0.02f);
		int _day = 0, _daysChanged = 0;
		_days.onDayChangeCallback += (sender) => _day++;
		_days.onDaysChangeCallback += (sender) => _daysChanged++;
		Transform[] _buttons = new Transform[7];
		// Only children with a BoxCollider are taken as day buttons, collected in child order.
		for (int i = 0, j = 0; i < _days.item.transform.childCount; i++)
			if (_days.item.transform.GetChild(i).GetComponent<BoxCollider>() != null) _buttons[j++] = _days.item.transform.GetChild(i);

		// Outside edit mode, a click moves the single selected day from 1 to 3 and fires the day
		// callback once.
		_days.selectedDay = 1;
		click(screen(_buttons[3]));
		Assert.Equal(3, _days.selectedDay);
		Assert.Equal(1, _day);

		// In edit mode, a click adds a day to the selection and fires the days callback. Leaving
		// edit mode must keep only the day selected before.
		_days.editMode = true;
		click(screen(_buttons[5]));
		Assert.Equal(new List<int> { 3, 5 }, _days.GetSelectedDayList);
		Assert.Equal(1, _daysChanged);

		_days.editMode = false;
		Assert.Equal(new List<int> { 3 }, _days.GetSelectedDayList);
	}

	[Fact]
	public void ChronothermostatCopiesTheShownDayOntoTheDaysSelectedInEditMode()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinIGui3dEveChronothermostatProController _chrono = _object.AddComponent<syvelinGui3dEveChronothermostatPro>().syvelinController;
		_chrono.item.size = new Vector3(7f, 5f, 0f);
		_chrono.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_chrono.Update();
		Engine.Step(0.02f);
		// 168 is 7 days of 24 hours. Only day 0 is filled, with 20, 21 and 22 repeating by hour,
		// so copied hours differ from the zeros of the other days.
		float[] _temperatures = new float[168];
		for (int h = 0; h < 24; h++) _temperatures[h] = 20f + h % 3;
		_chrono.SetValue(_temperatures);
		int _changed = 0;
		_chrono.onTemperaturesChangeCallback += (sender) => _changed++;
		syvelinIGui3dEveDaysProController _days = null;
		// The days control is the chronothermostat child carrying that component; if several did,
		// the last would be kept.
		for (int i = 0; i < _chrono.item.transform.childCount; i++)
		{
			syvelinGui3dEveDaysPro _component = _chrono.item.transform.GetChild(i).GetComponent<syvelinGui3dEveDaysPro>();
			if (_component != null) _days = _component.syvelinController;
		}

		_days.editMode = true;
		// In edit mode, clicking child 4 of the days control must copy the shown day 0 onto day 4.
		// Hours 96 to 119 must equal hours 0 to 23, and unchosen day 2 must stay 0.
		click(screen(_days.item.transform.GetChild(4)));
		Assert.Equal(1, _changed);
		Assert.Equal(new ArraySegment<float>(_temperatures, 0, 24), new ArraySegment<float>(_chrono.GetTemperaturesValue(), 4 * 24, 24));
		Assert.Equal(0f, _chrono.GetTemperaturesValue()[2 * 24]);
	}

	[Fact]
	public void ASelectableIconClickedShowsItsSelectedTexture()
	{
		// Two separate textures let the reference check tell which one is shown after the click.
		Texture2D _idle = new Texture2D(1, 1), _selected = new Texture2D(1, 1);
		syvelinIGui3dEveIconProController _icon = msTest.create_Icon("icon", _idle, Vector2.one, Vector2.zero, Color.white, _selected, Vector2.one, Vector2.zero, Color.white, 0);
		_icon.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		Engine.Step(0.02f);

		click(screen(_icon.item.transform));
		Assert.Same(_selected, _icon.content.item.mesh.texture);
	}

	[Fact]
	public void RGBRowMovesAllItsPartsToANewLayer()
	{
		syvelinIGui3dEveRGBRowProController _rgb = msTest.create_RGBRow("RGB light");
		// Setting the item's layer must reach every Transform below it, including the row's own.
		_rgb.item.layer = syvelin.Unity.Gui.System.popUpLayerID;
		foreach (Transform _part in _rgb.item.gameObject.GetComponentsInChildren<Transform>())
			Assert.Equal(syvelin.Unity.Gui.System.popUpLayerID, _part.gameObject.layer);
	}

	[Fact]
	public void RemoteControlButtonIconStaysOnTheButtonFaceAtAnyDepth()
	{
		syvelinIGui3dEveRemoteControlButtonProController _button = msTest.create_remoteControlButton();
		// The icon's local z is recorded before the button moves to depth -0.5 under a new parent.
		// After Update the icon must keep that local z.
		float _face = _button.icon.item.transform.localPosition.z;
		_button.item.transform.parent = syvelin.Unity.Gui.System.CreateObject().transform;
		_button.item.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		_button.Update();
		Assert.Equal(_face, _button.icon.item.transform.localPosition.z);
	}

	[Fact]
	public void TemperaturesAreInCelsiusUntilFahrenheitIsChosen()
	{
		// a fresh load of the program, whose settings no other test has changed
		System.Reflection.Assembly _program = new System.Runtime.Loader.AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(msUtility).Assembly.Location);
		Assert.False((bool)_program.GetType("msUtility").GetProperty("UseFahrenheit").GetValue(null));
	}

	[Fact]
	public void RowClickReachesTheCallbackOfAShutterOrSliderRow()
	{
		int _clicked = 0;
		syvelinIGui3dEveRowShutterProController _shutter = row<syvelinGui3dEveRowShutterPro>().syvelinController;
		((syvelinGui3dEveRowShutterProController)_shutter).onClickedCallback += (sender) => _clicked++;
		click(screen(_shutter.item.bounds));
		// The shutter is destroyed before the slider row is made, so the second centred row is
		// alone at the same point.
		GameObject.Destroy(_shutter.item.gameObject);
		syvelinIGui3dEveRowSliderProController _slider = row<syvelinGui3dEveRowSliderPro>().syvelinController;
		((syvelinGui3dEveRowSliderProController)_slider).onClickedCallback += (sender) => _clicked++;
		click(screen(_slider.item.bounds));
		Assert.Equal(2, _clicked);
	}

	// a point in the left quarter of a row, where a click counts for the row
	private static Vector3 screen(Bounds bounds)
	{
		// For bounds running from x 0 to 8 the point is at x 2, vertically centred.
		return syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(new Vector3(bounds.min.x + bounds.size.x * 0.25f, bounds.center.y, bounds.center.z));
	}

	[Fact]
	public void RowListSlidesInAndOutWithNoEndHandlers()
	{
		syvelinIGui3dEveRowListProController _rows = msTest.create_eveRowList();
		System.IO.StringWriter _log = new System.IO.StringWriter();
		System.IO.TextWriter _out = Console.Out;
		// Console output is captured during both slides and restored before any assert runs. The
		// log must not mention an exception.
		Console.SetOut(_log);
		_rows.Animate(true);
		// 20 steps of 0.05 s give one second per slide.
		for (int i = 0; i < 20; i++) Engine.Step(0.05f);
		float _shown = _rows.item.transform.localPosition.x;
		_rows.Hide();
		for (int i = 0; i < 20; i++) Engine.Step(0.05f);
		Console.SetOut(_out);
		// When shown, the list starts one row height right of the view's left edge; when hidden,
		// it sits at the view's right edge.
		Assert.Equal(syvelin.Unity.Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0), _shown, 3);
		Assert.Equal(syvelin.Unity.Gui.System.mainCamera.worldViewMax.x, _rows.item.transform.localPosition.x, 3);
		Assert.DoesNotContain("Exception", _log.ToString());
	}

	[Fact]
	public void ChronothermostatSliderShowsItsUnitAndFadesWithItsParts()
	{
		syvelinIGui3dEveChronothermostatSliderProController _slider = msTest.create_chronothermostatSlider();
		// _textValue is private, so it is read by reflection. The text must end in a degree sign
		// followed by C or F.
		syvelinGui3dMeshText _value = (syvelinGui3dMeshText)typeof(syvelinGui3dEveChronothermostatSliderProController).GetField("_textValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(_slider);
		Assert.Matches("°[CF]$", _value.text);

		// Setting the slider's transparency must pass the same value to its inner slider.
		_slider.item.transparency = 0.5f;
		Assert.Equal(0.5f, _slider.Slider.item.transparency);
	}

	[Fact]
	public void FadingATabListRowListPopUpOrSliderRowReachesItsParts()
	{
		syvelinIGui3dEveTabListProController _tabs = msTest.create_eveTabList();
		syvelinIGui3dEveRowListProController _rows = msTest.create_eveRowList();
		syvelinIGui3dEvePopUpProController _popUp = msTest.create_popUp();
		syvelinIGui3dEveRowSliderProController _slider = msTest.create_rowSlider("slider");
		// One chained assignment sets 0.5 on all four; each inner list or slider must report the
		// same value.
		_tabs.item.transparency = _rows.item.transparency = _popUp.item.transparency = _slider.item.transparency = 0.5f;
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, new[] { _tabs.list.item.transparency, _rows.list.item.transparency, _popUp.list.item.transparency, _slider.slider.item.transparency });
	}
}
