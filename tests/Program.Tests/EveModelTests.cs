using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using syvelin.Storage.Data;
using UnityEngine;
using Xunit;

// The Eve apps against the controller stand-in in-process: settings, data folder and the gui are process-wide.
[Collection("Eve")]
public class EveModelTests : IDisposable
{
	private string _dir = Path.Combine(Path.GetTempPath(), "evemodel-" + Guid.NewGuid().ToString("N"));
	private string _oldDataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
	private string _oldPathDb = Setting.pathDb;
	private EveController.Controller _device = new EveController.Controller(Path.Combine(AppContext.BaseDirectory, "eve.eden"));
	private int _port;
	private StringWriter _log = new StringWriter();
	private TextWriter _out = System.Console.Out;
	private GameObject _host = new GameObject("host");

	private static List<GameObject> objects = (List<GameObject>)typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	private GameObject[] _before = objects.ToArray();

	public EveModelTests()
	{
		Directory.CreateDirectory(_dir);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _dir);
		Setting.pathDb = Path.Combine(_dir, "setting.eden");
		Setting.Create();
		_port = _device.Start(0);
		System.Console.SetOut(_log);
	}

	public void Dispose()
	{
		syvelin.Unity.Gui.System.HideLayerPopUp();
		syvelin.Unity.Gui.System.Term();
		foreach (GameObject _object in objects.ToArray()) if (Array.IndexOf(_before, _object) < 0) GameObject.Destroy(_object);
		GameObject.Destroy(_host);
		Engine.Step(0.02f);
		_device.Stop();
		System.Console.SetOut(_out);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _oldDataPath);
		Setting.pathDb = _oldPathDb;
		Directory.Delete(_dir, true);
	}

	private void frames(Func<bool> done)
	{
		DateTime _end = DateTime.UtcNow.AddSeconds(10);
		while (!done() && DateTime.UtcNow < _end)
		{
			Engine.Step(0.02f);
			System.Threading.Thread.Sleep(2);
		}
		Assert.True(done(), "timed out: " + _log);
	}

	[Fact]
	public void EveSceneBuildsOneMenuButtonPerMainBar()
	{
		syvelin.Unity.Gui.System.Init(_host.AddComponent<syvelin.Unity.EveScene>(), 60, false, syvelinEGui3dSkinPro.Eve);
		Engine.Step(0.02f);
		_host.GetComponent<syvelin.Unity.EveClient>().syvelinController.Start("127.0.0.1", (ushort)_port, "admin", "password");
		frames(() => _host.GetComponentInChildren<syvelinGui3dMenuPro>() != null);
		syvelinIGui3dMenuProController _menu = _host.GetComponentInChildren<syvelinGui3dMenuPro>().syvelinController;
		Assert.Equal(2, _menu.itemsCount);
		Assert.Contains("List Interface", _log.ToString());
	}

	private static Vector3 screen(Transform oTransform)
	{
		return syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(oTransform.GetComponent<BoxCollider>().bounds.center);
	}

	private static void click(Vector3 point)
	{
		Input.SetMouse(point.x, point.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(point.x, point.y, false);
		Engine.Step(0.02f);
	}

	[Fact]
	public void EveModelOpensAMainBarAndItsSwitchRowSetsTheControllerValue()
	{
		eve_model _model = _host.AddComponent<eve_model>();
		Engine.Step(0.02f);
		syvelin.Unity.IEveClientController _eve = (syvelin.Unity.IEveClientController)typeof(eve_model).GetField("m_eve", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_model);
		msSceneController _ctrl = (msSceneController)typeof(eve_model).GetField("ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_model);
		_eve.Start("127.0.0.1", (ushort)_port, "admin", "password");
		frames(() => _ctrl.MainList != null && _ctrl.MainList.ChildCount == 2);
		Engine.Step(0.5f);

		syvelinIGui3dBaseController _house = _ctrl.MainList.item.gameObject.GetComponentsInChildren<syvelinGui3dEveIconPro>()[0].syvelinController;
		click(screen(_house.item.transform));
		frames(() => _ctrl.RowList.list.children.Count == 5);
		Engine.Step(0.5f);
		Assert.Equal("House", _ctrl.CurrentNode.data.name);

		syvelinIGui3dEveRowSwitchProController _light = (syvelinIGui3dEveRowSwitchProController)_ctrl.RowList.list.children[0];
		frames(() => _light.GetValue());
		click(screen(_light.item.transform.Find("button")));
		Assert.True(_light.isFeedbackBarVisible);
		frames(() => !_light.isFeedbackBarVisible);
		Assert.False(_light.GetValue());
		Assert.Equal(0, ((syvelin.Eden.SceneGraph.Switch)_eve.scene.data.scene.components["2001"][0]).value);
	}
}
