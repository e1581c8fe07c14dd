/*
 * Exercises list, scroll bar, slider, image, loader, title bar, window and drop-down widgets by
 * centering each on the screen and clicking or dragging at pixel points computed from world
 * coordinates. screenX and screenY turn a world point on the gui plane into pixels using PIXELS
 * and the screen center. drag presses, moves and releases on three separate frames. The assertions
 * check visibility, positions, mesh sizes, values and callback counts.
 */
using System;
using UnityEngine;
using Xunit;

// List, scroll bar, slider, image, loader, drop-down, title bar and window on the gui
[Collection("Gui")]
public class GuiBTests : GuiFixture
{
	// pixels of a world unit on the 1280x720 screen (orthographic size 1)
	private const float PIXELS = 360f;

	/// <summary>
	/// Press, move and release each take one frame, so the move is read while the button is held
	/// and the release ends the drag at the target.
	/// </summary>
	private static void drag(float x, float y, float toX, float toY)
	{
		Input.SetMouse(x, y, true);
		Engine.Step(0.02f);
		Input.SetMouse(toX, toY, true);
		Engine.Step(0.02f);
		Input.SetMouse(toX, toY, false);
		Engine.Step(0.02f);
	}

	// screen point of a world point on the gui plane
	private static float screenX(float worldX) { return Screen.width / 2 + worldX * PIXELS; }
	/// <summary>
	/// Example: screenY(-0.25) = 720 / 2 + (-0.25 × 360) = 270.
	/// </summary>
	private static float screenY(float worldY) { return Screen.height / 2 + worldY * PIXELS; }

	/// <summary>
	/// Sets the size, centers the widget, applies it with Update and steps one frame, so the layout
	/// is in place before any input.
	/// </summary>
	private T centered<T>(T widget, Vector3 size) where T : syvelinIGui3dBaseController
	{
		widget.item.size = size;
		widget.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		widget.Update();
		Engine.Step(0.02f);
		return widget;
	}

	private static Vector3 meshSize(syvelinIGui3dItem item, string child)
	{
		// transform.Find returns null for a missing child, so a wrong child name fails here with a
		// null reference.
		return item.transform.Find(child).GetComponent<MeshFilter>().mesh.bounds.size;
	}

	[Fact]
	public void DraggingAListScrollsItsRowsHidesThoseOutOfItAndAClickSelectsARow()
	{
		syvelinIGui3dListProController _list = syvelin.Unity.Gui.System.CreateList();
		syvelinIGui3dButtonProController[] _rows = new syvelinIGui3dButtonProController[4];
		for (int i = 0; i < _rows.Length; i++)
		{
			_rows[i] = syvelin.Unity.Gui.System.CreateButton();
			_rows[i].item.size = new Vector3(2f, 0.5f, 0f);
			_list.AddItem(_rows[i]);
		}
		// The 2 × 1 list spans y -0.5 to 0.5 and holds 2 units of rows, each 0.5 high, so at first
		// only rows 0 and 1 are shown.
		centered(_list, new Vector3(2f, 1f, 0f));
		syvelinIGui3dBaseController _selected = null;
		_list.onSelectionChangedCallback += (sender, selected, lost) => _selected = selected;
		Assert.True(_rows[1].item.isActive);
		Assert.False(_rows[2].item.isActive);

		// up by more than the content beyond the list: it stops with the rows 2 and 3 in the list
		drag(screenX(0f), screenY(-0.25f), screenX(0f), screenY(0.9f));
		// The drag moves 1.15 upward, but only 1 unit of content lies beyond the list, so it
		// clamps at the end: rows 2 and 3 are shown and the position is 1. The drag selects
		// nothing.
		Assert.False(_rows[1].item.isActive);
		Assert.True(_rows[3].item.isActive);
		Assert.Equal(1f, _list.scrollBar.position, 3);
		Assert.Null(_selected);

		// After the scroll, the lower half of the list holds row 3.
		click(screenX(0f), screenY(-0.25f));
		Assert.Same(_rows[3], _selected);
	}

	[Fact]
	public void AScrollBarHandleShowsTheVisiblePartOfTheContent()
	{
		syvelinIGui3dScrollBarProController _scrollBar = syvelin.Unity.Gui.System.CreateScrollBar();
		_scrollBar.visibleArea = Vector3.one;
		_scrollBar.contentArea = Vector3.one * 2f;
		_scrollBar.position = 1f;
		_scrollBar.Update();

		// A visible area of 1 over content of 2 makes the handle half the length, 0.5; position 1
		// places it at the far end, -0.5 local.
		Assert.Equal(0.5f, meshSize(_scrollBar.item, "handle").y, 3);
		Assert.Equal(-0.5f, _scrollBar.item.transform.Find("handle").localPosition.y, 3);
	}

	[Fact]
	public void AClickOnASliderTrackMovesTheHandlerToTheNearestStepAndTellsTheChange()
	{
		syvelinIGui3dSliderProController _slider = syvelin.Unity.Gui.System.CreateSlider();
		_slider.max = 10f;
		_slider.step = 1f;
		centered(_slider, new Vector3(2.25f, 0.25f, 0f));
		int _changes = 0;
		_slider.onChangeCallback += (sender) => _changes++;

		// the track is 2 long from x = -1: x = 0.44 is 0.72 of it
		click(screenX(0.44f), screenY(0f));
		Assert.Equal(1, _changes);
		// 0.72 of max 10 is 7.2, which rounds to step 1 as 7. The position is 7 / 10 = 0.7, and
		// the handler sits 0.7 × 2 = 1.4 along the track.
		Assert.Equal(7f, _slider.value, 3);
		Assert.Equal(0.7f, _slider.position, 3);
		Assert.Equal(1.4f, _slider.handler.item.transform.localPosition.x, 3);
	}

	[Fact]
	public void ALetterBoxedImageKeepsTheProportionsOfItsTexture()
	{
		syvelinIGui3dImageProController _image = syvelin.Unity.Gui.System.CreateImage();
		_image.letterBox = true;
		_image.image = new Texture2D(64, 32);
		centered(_image, new Vector3(2f, 2f, 0f));

		// The 64 × 32 texture is 2 : 1, so in a 2 × 2 area the image keeps the full width 2 and
		// half the height, 1.
		Vector3 _size = meshSize(_image.item, "image");
		Assert.Equal(2f, _size.x, 3);
		Assert.Equal(1f, _size.y, 3);
	}

	[Fact]
	public void ALoaderCallsItsTimeoutOnceWhenTheTimeHasPassed()
	{
		syvelinIGui3dLoaderProController _loader = centered(syvelin.Unity.Gui.System.CreateLoader(), new Vector3(0.5f, 0.5f, 0f));
		int _timeouts = 0;
		_loader.onTimeoutCallback += (sender) => _timeouts++;
		_loader.SetTimeout(0.5f);

		// At 0.3 s the 0.5 s timeout has not passed. At 0.6 s it fires, and at 0.9 s it does not
		// fire again.
		Engine.Step(0.3f);
		Assert.Equal(0, _timeouts);
		Engine.Step(0.3f);
		Engine.Step(0.3f);
		Assert.Equal(1, _timeouts);
	}

	[Fact]
	public void TheRightButtonOfATitleBarTakesAClickAtTheRightEnd()
	{
		syvelinIGui3dTitleBarProController _titleBar = centered(syvelin.Unity.Gui.System.CreateTitleBar(), new Vector3(3f, 0.5f, 0f));
		int _left = 0, _right = 0;
		_titleBar.buttonLeft.onClickedCallback += (sender) => _left++;
		_titleBar.buttonRight.onClickedCallback += (sender) => _right++;

		// The bar spans x -1.5 to 1.5, so x = 1.3 is 0.2 inside the right end.
		click(screenX(1.3f), screenY(0f));
		Assert.Equal(0, _left);
		Assert.Equal(1, _right);
	}

	[Fact]
	public void AResizedWindowKeepsItsTitleBarOnTopAndHandsItsChildrenOn()
	{
		syvelinIGui3dWindowProController _window = centered(syvelin.Unity.Gui.System.CreateWindow(), new Vector3(2f, 2f, 0f));
		syvelinIGui3dButtonProController _child = syvelin.Unity.Gui.System.CreateButton();
		_window.AddChild(_child.item);
		System.Collections.Generic.List<syvelinIGui3dItem> _resized = null;
		_window.onResizeCallback += (sender, children) => _resized = children;
		int _clicked = 0;
		_window.titleBar.buttonRight.onClickedCallback += (sender) => _clicked++;

		_window.item.size = new Vector3(2.5f, 1.5f, 0f);
		// Setting the size raises onResizeCallback with the window's children.
		Assert.Equal(new[] { _child.item }, _resized);
		// the window grows from its top left corner: the right button of the title bar (0.1 high) is at its top right corner
		click(screenX(1.45f), screenY(0.95f));
		Assert.Equal(1, _clicked);
	}

	[Fact]
	public void AClickOnADropDownOpensItsNamesAndAClickOnANameSelectsItAndClosesThem()
	{
		syvelinIGui3dDropDownProController _dropDown = syvelin.Unity.Gui.System.CreateDropDown();
		_dropDown.AddItem("a");
		_dropDown.AddItem("b", Color.red);
		_dropDown.AddItem("c", Color.green, new Texture2D(8, 8), new Vector4(1f, 1f, 0f, 0f));
		centered(_dropDown, new Vector3(2f, 0.3f, 0f));
		int _changes = 0;
		_dropDown.onSelectionChangedCallback += (sender) => _changes++;
		Assert.Equal("a", _dropDown.text.text);

		// the names are 0.3 high under the box: "c" is at y = -0.9
		click(screenX(0f), screenY(-0.9f));
		// The list of names is closed, so the click below the box selects nothing.
		Assert.Equal(0, _changes);
		click(screenX(0f), screenY(0f));
		click(screenX(0f), screenY(-0.9f));
		Assert.Equal(1, _changes);
		Assert.Equal(2, _dropDown.selectedItem);
		Assert.Equal("c", _dropDown.text.text);
		// The icon takes the colour given to the selected name.
		Assert.Equal(Color.green, _dropDown.icon.item.mesh.color);

		// closed again; a selection by the program is not a change by the user
		click(screenX(0f), screenY(-0.6f));
		// -0.6 would be "b" if the list were open; since it is closed, nothing changes, and the
		// program-set index updates the text without a callback.
		_dropDown.selectedItem = 1;
		Assert.Equal(1, _changes);
		Assert.Equal("b", _dropDown.text.text);
	}
}
