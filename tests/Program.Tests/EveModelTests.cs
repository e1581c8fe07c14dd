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
		foreach (GameObject _object in objects.ToArray()) if (Array.IndexOf(_before, _object) < 0) GameObject.Destroy(_object);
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
}
