/*
 * Checks button matrix, tab, colour picker and empty animation clip behaviour through pointer
 * gestures built from world points. drag presses at a world point, can hold it over extra 0.1 s
 * frames, moves in five interpolated steps and releases. click is drag with no offset, so a hold
 * longer than a button's long-down time gives a long press. The tests then assert ids, current
 * tabs, colours and eased deltas passed to callbacks.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Gui")]
public class GuiDTests : GuiFixture
{
	private static Vector3 screen(Vector3 world)
	{
		// Goes through syvelinCamera rather than the Unity camera.
		return syvelin.Unity.Gui.System.mainCamera.syvelinCamera.WorldToScreenPoint(world);
	}

	// presses at the world point, moves by the world offset in steps and releases
	private static void drag(Vector3 world, Vector3 offset, float holdSeconds = 0.02f)
	{
		Vector3 _from = screen(world), _to = screen(world + offset);
		Input.SetMouse(_from.x, _from.y, true);
		Engine.Step(0.02f);
		// With the default 0.02 no extra frame runs. With holdSeconds 0.5 there are five 0.1 s
		// frames, at t = 0.02, 0.12, 0.22, 0.32 and 0.42.
		for (float _t = 0.02f; _t < holdSeconds; _t += 0.1f) Engine.Step(0.1f);
		// Five moves let the widget see intermediate positions instead of one jump.
		for (int i = 1; i <= 5; i++)
		{
			Vector3 _at = Vector3.Lerp(_from, _to, i / 5f);
			Input.SetMouse(_at.x, _at.y, true);
			Engine.Step(0.02f);
		}
		Input.SetMouse(_to.x, _to.y, false);
		Engine.Step(0.02f);
	}

	private static void click(Vector3 world, float holdSeconds = 0.02f)
	{
		drag(world, Vector3.zero, holdSeconds);
	}

	[Fact]
	public void AClickOnAMatrixButtonReachesTheButtonAtThatRowAndColumn()
	{
		syvelinIGui3dButtonMatrixProController _matrix = syvelin.Unity.Gui.System.CreateButtonMatrix();
		// Three columns by two rows on a 3 × 2 item make 1 × 1 cells. The bottom middle cell is 1
		// × 3 + 1 = 4, and the top left cell is 0.
		_matrix.CreateMatrix(3, 2);
		_matrix.item.size = new Vector3(3f, 2f, 0f);
		_matrix.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_matrix.Update();
		int _clicked = -1;
		for (int i = 0; i < _matrix.count; i++) _matrix.GetButton(i).onClickedCallback += (sender) => _clicked = _matrix.GetButtonID(sender);

		click(_matrix.item.bounds.center + new Vector3(0f, -0.5f, 0f));
		Assert.Equal(4, _clicked);
		click(_matrix.item.bounds.center + new Vector3(-1f, 0.5f, 0f));
		Assert.Equal(0, _clicked);
	}

	private syvelinIGui3dTabProController tabs(int[] ends)
	{
		syvelinIGui3dTabProController _tab = syvelin.Unity.Gui.System.CreateTab();
		_tab.item.size = new Vector3(4f, 2f, 0f);
		_tab.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		for (int i = 0; i < 3; i++) _tab.AddTab("tab" + i);
		// Keeps the first two indices the interaction end hands on.
		_tab.onInteractEndCallback += (sender, indices, deltas, positions, rotations) => { ends[0] = indices[0]; ends[1] = indices[1]; };
		_tab.Update();
		return _tab;
	}

	[Fact]
	public void AClickOnATabMakesItCurrent()
	{
		int[] _ends = new int[] { -2, -2 };
		syvelinIGui3dTabProController _tab = tabs(_ends);
		int _changed = 0;
		_tab.onChangedCallback += (sender) => _changed++;

		// The tab strip is the top part of the 2 high item. With three tabs, each is 4 / 3 wide,
		// so +4/3 is the center of tab 2.
		click(_tab.item.bounds.center + new Vector3(4f / 3f, 0.75f, 0f));
		Assert.Equal(2, _tab.currentID);
		Assert.Equal(0, _tab.previousID);
		Assert.Equal(1, _changed);
		Assert.Equal(2, _ends[0]);
		// A click has no neighbour, so the second index is -1.
		Assert.Equal(-1, _ends[1]);
	}

	[Fact]
	public void DraggingTheTabsMoreThanHalfTheWidthShowsTheNextTabAndLessSnapsBack()
	{
		int[] _ends = new int[] { -2, -2 };
		syvelinIGui3dTabProController _tab = tabs(_ends);
		int _neighbour = -2;
		_tab.onInteractCallback += (sender, indices, deltas, positions, rotations) => _neighbour = indices[1];
		Vector3 _strip = _tab.item.bounds.center + new Vector3(0f, 0.75f, 0f);

		// 1.2 is less than half the width of 4, so the neighbour 1 is shown while dragging and the
		// tabs snap back to 0. 2.4 is more than half, so tab 1 becomes current.
		drag(_strip, new Vector3(-1.2f, 0f, 0f));
		Assert.Equal(1, _neighbour);
		Assert.Equal(0, _tab.currentID);
		Assert.Equal(0, _ends[0]);

		drag(_strip, new Vector3(-2.4f, 0f, 0f));
		Assert.Equal(1, _tab.currentID);
		Assert.Equal(1, _ends[0]);
	}

	private syvelinIGui3dColorProController colorPicker()
	{
		syvelinIGui3dColorProController _color = syvelin.Unity.Gui.System.CreateColor();
		_color.item.size = new Vector3(2f, 2f, 0f);
		_color.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_color.Update();
		return _color;
	}

	[Fact]
	public void AClickOnAPresetSetsItsColourAndALongDownSavesTheCurrentOne()
	{
		syvelinIGui3dColorProController _color = colorPicker();
		_color.SetPresetColor(1, Color.yellow);
		Color _changed = Color.clear;
		int _savedID = -1;
		_color.onColorChangeCallback += (sender, color) => _changed = color;
		_color.onColorPresetChangeCallback += (sender, id, color) => { _savedID = id; _changed = color; };
		// presets: 6 by 2 buttons over the lowest 0.6 of the item
		Vector3 _preset1 = _color.item.bounds.center + new Vector3(-1f + 2f / 6f * 1.5f, -1f + 0.45f, 0f);
		// The next preset to the right: 2 / 6 further along the same row.
		Vector3 _preset2 = _preset1 + new Vector3(2f / 6f, 0f, 0f);

		click(_preset1);
		Assert.Equal(Color.yellow, _color.color);
		Assert.Equal(Color.yellow, _changed);

		_color.SetColor(Color.cyan);
		// Holding past longDownTime stores the current cyan into preset 2. Clicking preset 1 and
		// then preset 2 brings cyan back.
		click(_preset2, syvelinGui3dButtonProController.longDownTime + 0.3f);
		Assert.Equal(2, _savedID);
		click(_preset1);
		click(_preset2);
		Assert.Equal(Color.cyan, _color.color);
	}

	[Fact]
	public void DraggingTheHandleToTheRightRimGivesFullySaturatedRed()
	{
		syvelinIGui3dColorProController _color = colorPicker();
		// Saturation 0 puts the handle at the wheel's center.
		_color.SetHSB(0.5f, 0f, 1f);
		int _changes = 0;
		_color.onColorChangeCallback += (sender, color) => _changes++;
		// the wheel is centered 0.3 over the item center
		drag(_color.item.bounds.center + new Vector3(0f, 0.3f, 0f), new Vector3(2f, 0f, 0f));

		Assert.True(_changes > 0);
		Assert.Equal(1f, _color.saturation, 3);
		Assert.Equal(1f, _color.color.r, 3);
		Assert.Equal(0f, _color.color.g, 3);
		Assert.Equal(0f, _color.color.b, 3);
	}

	[Fact]
	public void AnEmptyClipRunsItsEasedDeltaFromStartToEnd()
	{
		syvelinIAnimationClip _clip = _host.AddComponent<syvelinAnimationClipEmpty>().syvelinAnimationClip;
		_clip.duration = 0.1f;
		float _start = -1f, _last = -1f, _end = -1f;
		_clip.onStartCallback += (sender, easeDelta) => _start = easeDelta;
		_clip.onUpdateCallback += (sender, easeDelta) => _last = easeDelta;
		_clip.onEndCallback += (sender, easeDelta) => _end = easeDelta;

		// Start fires nothing at once. After the two steps the start delta is 0, and the latest
		// update is 0.5, which is 0.05 of the 0.1 duration.
		_clip.Start(0.05f);
		Assert.Equal(-1f, _start);
		Engine.Step(0.06f);
		Engine.Step(0.05f);
		Assert.Equal(0f, _start);
		Assert.Equal(0.5f, _last, 3);
		Assert.True(_clip.isRunning);
		for (int i = 0; i < 5; i++) Engine.Step(0.05f);
		// The following steps run the clip to its end with delta 1, after which it no longer runs.
		Assert.Equal(1f, _end);
		Assert.False(_clip.isRunning);
	}
}
