/*
 * Provides the shared gui test harness and tests the Pro button and the pop-up layer. The "Gui"
 * collection runs its classes one at a time. GuiFixture starts the gui on a new host object before
 * each test and afterwards stops it and destroys every engine object created since, so tests do
 * not see each other's widgets. The GuiTests cases use a 2 by 1 button centred on screen.
 */
using System;
using UnityEngine;
using Xunit;

// The gui, the engine loop and the input are process-wide: these tests run alone.
[CollectionDefinition("Gui", DisableParallelization = true)]
public class GuiCollection { }

// The gui on a host object, the objects a test made destroyed after it, clicks on the screen.
public abstract class GuiFixture : IDisposable
{
	// every object of the engine
	internal static System.Collections.Generic.List<GameObject> objects = (System.Collections.Generic.List<GameObject>)typeof(Engine).GetField("objects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
	/// <summary>
	/// Field initializers run in declaration order, so this snapshot is taken before _host exists,
	/// and the host is destroyed along with the test's objects.
	/// </summary>
	private GameObject[] _before = objects.ToArray();
	protected GameObject _host = new GameObject("host");

	protected GuiFixture()
	{
		// One step lets the gui finish starting before a test builds on it.
		syvelin.Unity.Gui.System.Init(_host.AddComponent<MonoBehaviour>(), 60, false, syvelinEGui3dSkinPro.Eve);
		Engine.Step(0.02f);
	}

	public void Dispose()
	{
		syvelin.Unity.Gui.System.Term();
		// The gui is terminated first, then a copy of the object list is walked, so removals
		// during Destroy cannot disturb the loop.
		foreach (GameObject _object in objects.ToArray()) if (Array.IndexOf(_before, _object) < 0) GameObject.Destroy(_object);
		Engine.Step(0.02f);
	}

	protected static void click(float x, float y, float holdSeconds = 0.02f)
	{
		Input.SetMouse(x, y, true);
		Engine.Step(0.02f);
		// After the first 0.02 s step, the press is held in 0.1 s steps while elapsed time is
		// under holdSeconds. The default of 0.02 adds none.
		for (float _t = 0.02f; _t < holdSeconds; _t += 0.1f) Engine.Step(0.1f);
		Input.SetMouse(x, y, false);
		Engine.Step(0.02f);
	}

	protected static void click(syvelinIGui3dBaseController oCtrl)
	{
		Vector3 _point = syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(oCtrl.item.bounds.center);
		click(_point.x, _point.y);
	}
}

[Collection("Gui")]
public class GuiTests : GuiFixture
{
	private syvelinIGui3dButtonProController centeredButton()
	{
		syvelinIGui3dButtonProController _button = syvelin.Unity.Gui.System.CreateButton();
		_button.item.size = new Vector3(2f, 1f, 0f);
		_button.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		_button.Update();
		Engine.Step(0.02f);
		return _button;
	}

	[Fact]
	public void ClickOnAToggleButtonSelectsItAndAClickBesideItDoesNot()
	{
		syvelinIGui3dButtonProController _button = centeredButton();
		_button.toggle = true;
		int _clicked = 0;
		_button.onClickedCallback += (sender) => _clicked++;

		click(Screen.width / 2, Screen.height / 2);
		Assert.Equal(1, _clicked);
		Assert.True(_button.selected);

		// (5, 5) is near a screen corner, away from the centred button. A click there must neither
		// count nor clear the toggle.
		click(5, 5);
		Assert.Equal(1, _clicked);
		Assert.True(_button.selected);
	}

	[Fact]
	public void HoldingALongDownButtonGivesLongDownInsteadOfAClick()
	{
		syvelinIGui3dButtonProController _button = centeredButton();
		_button.longDown = true;
		int _clicked = 0, _longDown = 0;
		_button.onClickedCallback += (sender) => _clicked++;
		_button.onLongDownCallback += (sender) => _longDown++;

		click(Screen.width / 2, Screen.height / 2, syvelinGui3dButtonProController.longDownTime + 0.3f);
		Assert.Equal(0, _clicked);
		Assert.Equal(1, _longDown);
	}

	[Fact]
	public void WhileAPopUpIsShownOnlyItTakesClicks()
	{
		syvelinIGui3dButtonProController _button = centeredButton();
		syvelinIGui3dButtonProController _popUp = centeredButton();
		_popUp.item.transform.position += new Vector3(0f, 0f, 1f);
		int _buttonClicks = 0, _popUpClicks = 0;
		_button.onClickedCallback += (sender) => _buttonClicks++;
		_popUp.onClickedCallback += (sender) => _popUpClicks++;

		// Both buttons lie under the screen centre; while the pop-up layer is shown, only the
		// pop-up may take the click.
		syvelin.Unity.Gui.System.ShowLayerPopUp(_popUp);
		click(Screen.width / 2, Screen.height / 2);
		Assert.Equal(0, _buttonClicks);
		Assert.Equal(1, _popUpClicks);

		syvelin.Unity.Gui.System.HideLayerPopUp();
		click(Screen.width / 2, Screen.height / 2);
		Assert.Equal(1, _buttonClicks);
	}
}
