using System;
using UnityEngine;
using Xunit;

// List, scroll bar, slider, image, loader, drop-down, title bar and window on the gui
[Collection("Gui")]
public class GuiBTests : IDisposable
{
	private GameObject _host = new GameObject("host");
	private System.Collections.Generic.List<GameObject> _created = new System.Collections.Generic.List<GameObject>();

	// pixels of a world unit on the 1280x720 screen (orthographic size 5)
	private const float PIXELS = 72f;

	public GuiBTests()
	{
		syvelin.Unity.Gui.System.Init(_host.AddComponent<MonoBehaviour>(), 60, false, syvelinEGui3dSkinPro.Eve);
		Engine.Step(0.02f);
	}

	public void Dispose()
	{
		syvelin.Unity.Gui.System.Term();
		foreach (GameObject _object in _created) GameObject.Destroy(_object);
		GameObject.Destroy(_host);
		Engine.Step(0.02f);
	}

	private static void click(float x, float y)
	{
		Input.SetMouse(x, y, true);
		Engine.Step(0.02f);
		Input.SetMouse(x, y, false);
		Engine.Step(0.02f);
	}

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
	private static float screenY(float worldY) { return Screen.height / 2 + worldY * PIXELS; }

	private T centered<T>(T widget, Vector3 size) where T : syvelinIGui3dBaseController
	{
		widget.item.size = size;
		widget.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		widget.Update();
		_created.Add(widget.item.gameObject);
		Engine.Step(0.02f);
		return widget;
	}

	private static Vector3 meshSize(syvelinIGui3dItem item, string child)
	{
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
		centered(_list, new Vector3(2f, 1f, 0f));
		syvelinIGui3dBaseController _selected = null;
		_list.onSelectionChangedCallback += (sender, selected, lost) => _selected = selected;
		Assert.True(_rows[1].item.isActive);
		Assert.False(_rows[2].item.isActive);

		// up by more than the content beyond the list: it stops with the rows 2 and 3 in the list
		drag(screenX(0f), screenY(-0.25f), screenX(0f), screenY(0.9f));
		Assert.False(_rows[1].item.isActive);
		Assert.True(_rows[3].item.isActive);
		Assert.Equal(1f, _list.scrollBar.position, 3);
		Assert.Null(_selected);

		click(screenX(0f), screenY(-0.25f));
		Assert.Same(_rows[3], _selected);
	}

	[Fact]
	public void AScrollBarHandleShowsTheVisiblePartOfTheContent()
	{
		syvelinIGui3dScrollBarProController _scrollBar = syvelin.Unity.Gui.System.CreateScrollBar();
		_created.Add(_scrollBar.item.gameObject);
		_scrollBar.visibleArea = Vector3.one;
		_scrollBar.contentArea = Vector3.one * 2f;
		_scrollBar.position = 1f;
		_scrollBar.Update();

		Assert.Equal(0.5f, meshSize(_scrollBar.item, "handle").y, 3);
		Assert.Equal(-0.25f, _scrollBar.item.transform.Find("handle").localPosition.y, 3);
	}
}
