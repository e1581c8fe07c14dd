/*
 * Drives the older 3d gui with simulated mouse and keyboard input, then reads back controller
 * values, mesh vertices, colours and callback results. Each test builds its widgets on top of the
 * gui that GuiFixture has started. It steps the engine once so the widgets are laid out, then
 * clicks through the local helpers, which turn a world point into a screen point with the gui's
 * main camera. The login2 tests also type text and drag, holding the pointer across several engine
 * steps.
 */
using System;
using UnityEngine;
using Xunit;

// The older 3d gui of syvelinGui3dSystem: button, list, slider, tuner, week tuner, tab list, chart, bar graph, login2
[Collection("Gui")]
public class GuiETests : GuiFixture
{
	/// <summary>
	/// Press and release are sent in separate 0.02 s steps, so the gui sees the pointer go down and
	/// then up at the same screen point. Unlike the fixture's helpers, this overload takes a world
	/// point.
	/// </summary>
	private static void click(Vector3 world)
	{
		Vector3 _screen = syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(world);
		Input.SetMouse(_screen.x, _screen.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(_screen.x, _screen.y, false);
		Engine.Step(0.02f);
	}

	/// <summary>
	/// Aims at the centre of the item's world bounds.
	/// </summary>
	private static void click(syvelinIGui3dItem oItem)
	{
		click(oItem.bounds.center);
	}

	[Fact]
	public void ClickOnAListRowSelectsItAndPutsTheCursorBehindIt()
	{
		// The list is given its 4 by 3 size before any row is added.
		syvelinGui3dList _list = syvelinGui3dSystem.Create3dList(true);
		_list.syvelinIGui3dItem.size = new Vector3(4f, 3f, 0f);
		syvelinIGui3dListController _controller = _list.syvelinIGui3dListController;
		syvelinIGui3dButtonController[] _rows = new syvelinIGui3dButtonController[3];
		int _clicked = 0;
		for (int i = 0; i < _rows.Length; i++)
		{
			_rows[i] = syvelinGui3dSystem.Create3dButton().syvelinController;
			_rows[i].onClickedCallback += (oBtn) => _clicked++;
			// Each row is a 4 by 1 button placed one unit below the previous one, at y 0, -1 and
			// -2, so row 1 is the middle one.
			_controller.AddGui3dItem(_rows[i], new Vector3(0f, -i, 0f), new Vector3(4f, 1f, 0f));
		}
		syvelinIGui3dBaseController _selected = null;
		// The selection callback passes both the newly selected and the lost controller; only the
		// new one is kept.
		_controller.onSelectionChangeCallback += (sender, selected, lost) => _selected = selected;
		// One step lays out the list and its rows, so the row bounds used to aim the click are
		// current.
		Engine.Step(0.02f);

		click(_rows[1].item);

		// A single click both fires the row's own click callback and changes the list selection.
		// The cursor must end up at the row's height, compared to three decimals.
		Assert.Equal(1, _clicked);
		Assert.Same(_rows[1], _selected);
		Assert.Equal(1, _controller.selectedIndex);
		Assert.True(_controller.cursor.isActive);
		Assert.Equal(_rows[1].item.bounds.center.y, _controller.cursor.bounds.center.y, 3);
	}

	[Fact]
	public void ClickOnASliderSetsTheValueAtThePointerInSteps()
	{
		syvelinIGui3dSliderController _slider = syvelinGui3dSystem.Create3dSlider().syvelinController;
		_slider.item.size = new Vector3(4f, 0.5f, 0f);
		_slider.step = 0.01f;
		// The format callback replaces the slider's own text, so 0.75 is shown as "75 %".
		_slider.onFormatInfoCallback = (value) => (value * 100f).ToString("F0") + " %";
		float _changed = -1f;
		_slider.onChangedCallback += (value) => _changed = value;
		Engine.Step(0.02f);

		// The slider is 4 wide, so a point 1 right of its centre lies at (2 + 1) / 4 = 0.75 of the
		// track. The 0.01 step keeps it at 0.75.
		click(_slider.item.bounds.center + new Vector3(1f, 0f, 0f));

		Assert.Equal(0.75f, _slider.value, 3);
		Assert.Equal(0.75f, _changed, 3);
		Assert.Equal("75 %", _slider.text.text);
		Assert.Equal(2.75f, _slider.slider.transform.localPosition.x, 3);
	}

	[Fact]
	public void TunerAddAndSubMoveTheValueByAStepWithinItsRange()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		// The tuner is added as a component to a plain gui object, so its size and range are set
		// by hand. Range 0 to 1 with step 0.5 allows only 0, 0.5 and 1.
		syvelinIGui3dTunerController _tuner = _object.AddComponent<syvelinGui3dTuner>().syvelinController;
		_tuner.item.size = new Vector3(3f, 0.5f, 0f);
		_tuner.min = 0f;
		_tuner.max = 1f;
		_tuner.step = 0.5f;
		Engine.Step(0.02f);

		click(_tuner.add.item);
		Assert.Equal(0.5f, _tuner.value, 3);
		// Two more adds from 0.5 would reach 1.5, but the value must stop at the maximum of 1.
		click(_tuner.add.item);
		click(_tuner.add.item);
		Assert.Equal(1f, _tuner.value, 3);
		click(_tuner.sub.item);
		Assert.Equal(0.5f, _tuner.value, 3);
	}

	[Fact]
	public void WeekTunerSetsTheClickedHourInEditModeAndTellsTheMode()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinIGui3dTunerWeekController _week = _object.AddComponent<syvelinGui3dTunerWeek>().syvelinController;
		_week.item.size = new Vector3(4.8f, 2.5f, 0f);
		_week.SetParameters(0f, 30f, 1f, " C");
		int _mode = -1;
		_week.onModeChangeCallback += (status) => _mode = status;
		Engine.Step(0.02f);

		// Day 2 is chosen before entering edit mode, so the hour click lands in that day's block
		// of hours.
		click(_week.GetDay(2).item);
		click(_week.btnEdit.item);
		// hours area: 4.8 wide, 1.5 high at the center; hour 12 is just right of the center, the top is 30
		click(_week.item.bounds.center + new Vector3(0.1f, 0.74f, 0f));
		// hoursWeekValues holds 24 values per day, one day after another. Day 2 hour 12 is index
		// 2*24+12 = 60, and its neighbour hour 11 at index 59 must stay 0, so only the clicked
		// hour changes.
		Assert.Equal(30f, _week.hoursWeekValues[2 * 24 + 12], 3);
		Assert.Equal(0f, _week.hoursWeekValues[2 * 24 + 11], 3);

		// The off button must report mode 1 through the callback and leave the tuner in manual
		// mode.
		click(_week.btnOff.item);
		Assert.Equal(1, _mode);
		Assert.True(_week.manual);
	}

	[Fact]
	public void ClickOnATabShowsItsContentOnly()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinGui3dTabList _tabList = _object.AddComponent<syvelinGui3dTabList>();
		syvelinIGui3dTabListController _controller = _tabList.syvelinIGui3dTabListController;
		_tabList.syvelinIGui3dItem.size = new Vector3(4f, 3f, 0f);
		syvelinIGui3dButtonController _tabA = syvelinGui3dSystem.Create3dButton().syvelinController;
		syvelinIGui3dButtonController _tabB = syvelinGui3dSystem.Create3dButton().syvelinController;
		syvelinIGui3dButtonController _contentA = syvelinGui3dSystem.Create3dButton().syvelinController;
		syvelinIGui3dButtonController _contentB = syvelinGui3dSystem.Create3dButton().syvelinController;
		// Tabs are added first and each content is then bound to its tab. After the first step
		// only the content of the first tab added is active.
		_controller.AddGui3dItem(_tabA);
		_controller.AddGui3dItem(_tabB);
		_controller.AddGui3dItemToTab(_contentA, _tabA);
		_controller.AddGui3dItemToTab(_contentB, _tabB);
		syvelinIGui3dBaseController _changed = null;
		_controller.onTabChangeCallback += (sender, selected, lost) => _changed = selected;
		Engine.Step(0.02f);
		Assert.True(_contentA.item.isActiveInHierarchy);
		Assert.False(_contentB.item.isActiveInHierarchy);

		// Clicking tab B must hide A's content, show B's, and report B as the new tab.
		click(_tabB.item);

		Assert.Same(_tabB, _changed);
		Assert.False(_contentA.item.isActiveInHierarchy);
		Assert.True(_contentB.item.isActiveInHierarchy);
		Assert.Same(_contentB, _controller.Get3dItemTab(_tabB));
	}

	[Fact]
	public void ChartBuildsStackedColumnsFromJsonValuesBetweenMinAndMax()
	{
		syvelinIGui3dChartController _chart = syvelinGui3dSystem.Create3dChart().syvelinController;
		_chart.item.size = new Vector3(4f, 2f, 0f);

		// There are two columns: the first stacks 15 and 20, the second holds 12. With min 10 and
		// max 20 on a chart 2 high, a value v sits at (v - 10) / 10 * 2, so 15 gives 1, 20 gives 2
		// and 12 gives 0.4.
		_chart.BuildFromJsonData("{ \"type\": \"Column\", \"min\": 10, \"max\": 20, \"values\": [ [ 15, 20 ], [ 12 ] ], \"colors\": [ \"00FF00FF\", \"FF0000FF\" ] }");

		Mesh _mesh = _chart.meshChart.mesh;
		Assert.Equal(EChartType.Column, _chart.meshChart.eType);
		// 12 vertices means four for each of the three values. The checked vertices 1, 5 and 9
		// fall one in each group of four.
		Assert.Equal(12, _mesh.vertices.Length);
		// from the bottom of the chart: 15 is half of its height, 20 all of it, 12 a fifth
		Assert.Equal(1f, _mesh.vertices[1].y, 3);
		Assert.Equal(2f, _mesh.vertices[5].y, 3);
		Assert.Equal(0.4f, _mesh.vertices[9].y, 3);
		// Vertex 4 is in the second group, the 20 stacked on the 15, and must take red from the
		// colour list.
		Assert.Equal(Color.red, _mesh.colors[4]);
	}

	[Fact]
	public void BarGraphLightsTheBarsUpToItsValue()
	{
		syvelinIGui3dBarGraphController _bar = syvelinGui3dSystem.Create3dBarGraph().syvelinController;
		_bar.item.size = new Vector3(4f, 0.5f, 0f);
		_bar.max = 10f;

		// The mesh is read straight after value is set, without an engine step.
		_bar.value = 3f;

		Mesh _mesh = _bar.meshBarGraph.mesh;
		// Each bar takes four vertices.
		Assert.Equal(_bar.meshBarGraph.barsCount * 4, _mesh.vertices.Length);
		int _lit = 0;
		for (int i = 0; i < _bar.meshBarGraph.barsCount; i++)
		{
			// A bar counts as lit when the alpha of its first vertex is above 0.5. With max 10 and
			// value 3, exactly three bars must pass.
			if (_mesh.colors[i * 4].a > 0.5f) _lit++;
		}
		Assert.Equal(3, _lit);
	}

	[Fact]
	public void ModalRegionClosesOnAClickAndCallsBack()
	{
		syvelinIGui3dButtonController _button = syvelinGui3dSystem.Create3dButton().syvelinController;
		int _clicked = 0, _closed = 0;
		_button.onClickedCallback += (oBtn) => _clicked++;
		syvelinGui3dSystem.ShowModalRegionUnder(_button.item, true, false, () => _closed++);
		Engine.Step(0.02f);

		// A click at a world point away from the button must close the region and call back once.
		// The next click on the button must then reach it.
		click(new Vector3(1.5f, 0.9f, 0f));
		Assert.Equal(1, _closed);
		click(_button.item);
		Assert.Equal(1, _clicked);
	}

	[Fact]
	public void Login2AddsALoginSavesItsEditsAndLogsInOnAClick()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		// The controller is made with new and bound to a gui object through onAwake, rather than
		// being added as a component.
		syvelinGui3dLogin2Controller _login = new syvelinGui3dLogin2Controller();
		_login.onAwake(_object);
		_login.item.size = new Vector3(4f, 3f, 0f);
		string _oldName = null, _newName = null;
		syvelinIGui3dLogin2ItemController _started = null;
		// The change callback passes the properties as they were before the edit, so old and new
		// names can be compared. The add callback writes an "added" prefix into _newName, which
		// tells an add apart from a change.
		_login.onChangedCallback += (sender, item, oldProperties) => { _oldName = oldProperties.name; _newName = item.properties.name; };
		_login.onAddCallback += (sender, item) => _newName = "added " + item.properties.name;
		_login.onStartLoginCallback += (sender, item) => _started = item;
		Engine.Step(0.02f);

		// The title bar's right button adds a login with the default name and opens the shared
		// item view on it.
		click(_login.titleBar.right.item);
		syvelinIGui3dLogin2ItemViewController _view = _login.sharedItemView;
		Assert.True(_view.item.isActive);
		syvelinIGui3dLogin2ItemController _item = _view.currentItem;
		Assert.Equal("New Account", _item.properties.name);

		// the name value is the first row below the image, on the right two thirds
		Vector3 _viewSize = _view.item.size;
		// TransformPoint converts the local point, 2/3 of the width across and 9/16 of the height
		// down from the view's origin, into a world point. The click therefore follows the view
		// wherever it sits.
		click(_view.item.transform.TransformPoint(new Vector3(_viewSize.x * 2f / 3f, -_viewSize.y * 9f / 16f, 0f)));
		// Typed text is appended to the current name, which gives "New AccountHome". Return,
		// pressed and released in separate steps, ends the edit.
		Input.AddText("Home");
		Engine.Step(0.02f);
		Input.SetKey(KeyCode.Return, true);
		Engine.Step(0.02f);
		Input.SetKey(KeyCode.Return, false);
		Engine.Step(0.02f);
		Assert.Equal("New AccountHome", _view.titleValue);
		// The title and address are then set directly to known values before saving.
		_view.titleValue = "Home";
		_view.ipAddressValue = "127.0.0.1";
		// The left title button saves and closes the view. For a new login this goes through the
		// add callback only, so _oldName is still null.
		click(_login.titleBar.left.item);
		Assert.False(_view.item.isActive);
		Assert.Null(_oldName);
		Assert.Equal("added Home", _newName);
		Assert.Equal("127.0.0.1", _item.properties.ipAddress);
		Assert.Equal("Home", _item.slideItem.text.text);
		// Showing the same login again and saving a new title must go through the change callback,
		// with Home as the old name.
		_view.Show(_item);
		_view.titleValue = "Garden";
		click(_login.titleBar.left.item);
		Assert.Equal("Home", _oldName);
		Assert.Equal("Garden", _newName);

		// Clicking the login's slide item must start that login and make it the current one.
		click(_item.slideItem.item);
		Assert.Same(_item, _started);
		Assert.Same(_item, _login.currentLogin);
	}

	// a second new login takes a name of its own at once
	[Fact]
	public void Login2NewLoginsGetDistinctNames()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinGui3dLogin2Controller _login = new syvelinGui3dLogin2Controller();
		_login.onAwake(_object);
		_login.item.size = new Vector3(4f, 3f, 0f);
		Engine.Step(0.02f);
		click(_login.titleBar.right.item);
		click(_login.titleBar.left.item);
		click(_login.titleBar.right.item);
		// The second default name carries an asterisk, so it differs from the saved "New Account".
		Assert.Equal("New Account*", _login.sharedItemView.currentItem.properties.name);
	}

	[Fact]
	public void Login2DragToTheLeftOpensTheEditButtonAndTheTitleBarDeletesTheLogin()
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		syvelinGui3dLogin2Controller _login = new syvelinGui3dLogin2Controller();
		_login.onAwake(_object);
		_login.item.size = new Vector3(4f, 3f, 0f);
		syvelinLogin2ItemProperties _properties = new syvelinLogin2ItemProperties();
		_properties.name = "Home";
		// The login is added straight from properties, before the remove callback is hooked.
		syvelinIGui3dLogin2ItemController _item = _login.AddLogin(_properties);
		syvelinIGui3dLogin2ItemController _removed = null;
		_login.onRemoveCallback += (sender, item) => _removed = item;
		Engine.Step(0.02f);

		Vector3 _screen = syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(_item.slideItem.item.bounds.center);
		Input.SetMouse(_screen.x, _screen.y, true);
		Engine.Step(0.02f);
		// The pointer is dragged left in five 20 pixel moves with the button held, then released
		// 100 pixels left of where it started.
		for (int i = 1; i <= 5; i++)
		{
			Input.SetMouse(_screen.x - i * 20f, _screen.y, true);
			Engine.Step(0.02f);
		}
		Input.SetMouse(_screen.x - 100f, _screen.y, false);
		// 30 further steps, 0.6 s, let the slide settle before its position is checked.
		for (int i = 0; i < 30; i++) Engine.Step(0.02f);
		Assert.True(_item.isInEditMode);
		// Once settled, the slide item must sit left by exactly the width of the edit button.
		Assert.Equal(-_item.editItem.item.size.x, _item.slideItem.item.transform.localPosition.x, 3);

		// In the view opened by the edit button, the title bar's right button must delete the
		// shown login. It must fire the remove callback and leave no login item under the list.
		click(_item.editItem.item);
		Assert.Same(_item, _login.sharedItemView.currentItem);
		click(_login.titleBar.right.item);
		Assert.Same(_item, _removed);
		Assert.Empty(_login.item.gameObject.GetComponentsInChildren<syvelinGui3dLogin2Item>());
	}
}
