/*
 * Runs the demo component in a temporary data directory with console output captured, then drives
 * it like a user. The constructor points UNITY_DATA_PATH at a new directory, redirects Console,
 * adds the demo and steps once. Dispose undoes these steps, hides any pop-up layer and destroys
 * every object made since the test began. find reads the demo's private oBase by reflection to
 * search its shown buttons and text fields.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Gui")]
public class GuiDemoTests : IDisposable
{
	private GameObject _host = new GameObject("demo");
	private StringWriter _log = new StringWriter();
	private TextWriter _out = System.Console.Out;
	private syvelin_gui_demo _demo;

	private string _dir = Path.Combine(Path.GetTempPath(), "demo-" + Guid.NewGuid());
	private string _oldDataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");

	// what the demos leave is destroyed after each test
	private GameObject[] _before = GuiFixture.objects.ToArray();

	public GuiDemoTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _dir);
		System.Console.SetOut(_log);
		_demo = _host.AddComponent<syvelin_gui_demo>();
		Engine.Step(0.02f);
	}

	public void Dispose()
	{
		syvelin.Unity.Gui.System.HideLayerPopUp();
		// Only objects missing from the snapshot are destroyed, so objects from earlier fixtures
		// survive.
		foreach (GameObject _object in GuiFixture.objects.ToArray()) if (Array.IndexOf(_before, _object) < 0) GameObject.Destroy(_object);
		GameObject.Destroy(_host);
		Engine.Step(0.02f);
		System.Console.SetOut(_out);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _oldDataPath);
		// Recursive delete of the directory and everything the demo wrote to it.
		Directory.Delete(_dir, true);
	}

	private static void click(syvelinIGui3dBaseController oCtrl)
	{
		Vector3 _point = syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(oCtrl.item.bounds.center);
		Input.SetMouse(_point.x, _point.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(_point.x, _point.y, false);
		Engine.Step(0.02f);
	}

	private T find<T>(string label) where T : MonoBehaviour
	{
		// Reads the private oBase field; if it is renamed, this line fails with a null reference.
		syvelinIGui3dBaseController _base = (syvelinIGui3dBaseController)typeof(syvelin_gui_demo).GetField("oBase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_demo);
		foreach (T _item in _base.item.gameObject.GetComponentsInChildren<T>())
		{
			syvelinIGui3dBaseController _ctrl = (syvelinIGui3dBaseController)_item.GetType().GetProperty("syvelinController").GetValue(_item);
			// With label null the first shown item matches. Otherwise buttons match on their label
			// and text fields on their placeholder.
			if (_item.gameObject.activeInHierarchy && (label == null || (_item is syvelinGui3dButtonPro && ((syvelinIGui3dButtonProController)_ctrl).label == label) || (_item is syvelinGui3dTextPro && ((syvelinIGui3dTextProController)_ctrl).placeholderValue == label))) return _item;
		}
		throw new InvalidOperationException("none " + label);
	}

	[Fact]
	public void TheDemoStartsOnTheLoginAndALoginTypedIntoItConnects()
	{
		click(find<syvelinGui3dButtonPro>("+").syvelinController);
		click(find<syvelinGui3dTextPro>("host").syvelinController);
		Input.AddText("127.0.0.1");
		Engine.Step(0.02f);
		click(find<syvelinGui3dButtonPro>("OK").syvelinController);
		click(find<syvelinGui3dButtonPro>("New Account").syvelinController);
		// Connecting writes to Console, which the log captures.
		Assert.Contains("Connect to :", _log.ToString());
		Assert.Contains("127.0.0.1", _log.ToString());
	}

	[Fact]
	public void EveryDemoOfTheDemoComponentBuildsItsWidget()
	{
		foreach (MethodInfo _method in typeof(syvelin_gui_demo).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
		{
			if (!_method.Name.StartsWith("create_") && _method.Name != "animation_demo") continue;
			// Each parameter is given its declared default value.
			object[] _parameters = Array.ConvertAll(_method.GetParameters(), (parameter) => parameter.DefaultValue);
			object _result = _method.Invoke(_demo, _parameters);
			Assert.True(_result != null, _method.Name);
			Engine.Step(0.02f);
		}
		// The demos' output goes to the captured log, so any text containing "Exception" fails the
		// test.
		Assert.DoesNotContain("Exception", _log.ToString());
	}
}
