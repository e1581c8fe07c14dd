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
	/// <summary>
	/// The Engine's non-public static object list is read once by reflection. _before is filled
	/// before _host exists, so Dispose treats the host as created by the test and destroys it.
	/// </summary>
	private static List<GameObject> objects = (List<GameObject>)typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	private GameObject[] _before = objects.ToArray();
	private GameObject _host = new GameObject("host");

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
		// Only objects missing from the snapshot taken at construction are destroyed; objects that
		// existed earlier are kept.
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
		// The same wait as in EdenTests: 20 ms frames with 2 ms sleeps, for up to 10 s of wall
		// time, then an assert that reports the log.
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
		// The gui is started on the EveScene and one frame is stepped before the EveClient is
		// looked up on the host and started.
		syvelin.Unity.Gui.System.Init(_host.AddComponent<syvelin.Unity.EveScene>(), 60, false, syvelinEGui3dSkinPro.Eve);
		Engine.Step(0.02f);
		_host.GetComponent<syvelin.Unity.EveClient>().syvelinController.Start("127.0.0.1", (ushort)_port, "admin", "password");
		frames(() => _host.GetComponentInChildren<syvelinGui3dMenuPro>() != null);
		syvelinIGui3dMenuProController _menu = _host.GetComponentInChildren<syvelinGui3dMenuPro>().syvelinController;
		Assert.Equal(2, _menu.itemsCount);
		Assert.Contains("List Interface", _log.ToString());
	}

	[Fact]
	public void EveSceneReplacesItsMenuWhenTheSceneIsReadyAgain()
	{
		syvelin.Unity.Gui.System.Init(_host.AddComponent<syvelin.Unity.EveScene>(), 60, false, syvelinEGui3dSkinPro.Eve);
		Engine.Step(0.02f);
		syvelin.Unity.IEveClientController _eve = _host.GetComponent<syvelin.Unity.EveClient>().syvelinController;
		int _ready = 0;
		_eve.onSceneReadyCallback += (sender) => _ready++;
		// Each pass waits for its own ready callback, so the count reaches 1 and then 2. The frame
		// after the loop must leave just one menu under the host.
		for (int i = 1; i <= 2; i++)
		{
			_eve.Start("127.0.0.1", (ushort)_port, "admin", "password");
			frames(() => _ready == i);
		}
		Engine.Step(0.02f);
		Assert.Single(_host.GetComponentsInChildren<syvelinGui3dMenuPro>());
	}

	private static Vector3 screen(Transform oTransform)
	{
		// Projects the centre of the transform's BoxCollider world bounds to screen coordinates
		// with the gui's main camera.
		return syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(oTransform.GetComponent<BoxCollider>().bounds.center);
	}

	private static void click(Vector3 point)
	{
		// The press and the release happen in separate frames at the same point.
		Input.SetMouse(point.x, point.y, true);
		Engine.Step(0.02f);
		Input.SetMouse(point.x, point.y, false);
		Engine.Step(0.02f);
	}

	private eve_model _model;

	private T field<T>(string strName)
	{
		// Reads a private instance field of eve_model by name. A wrong name makes GetField return
		// null, and GetValue on that null throws.
		return (T)typeof(eve_model).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_model);
	}

	// eve_model logged in to the stand-in; with the right password its main list is built
	private msSceneController start(string strPassword = "password")
	{
		// With a wrong password nothing is waited for, and the controller is returned at once.
		_model = _host.AddComponent<eve_model>();
		Engine.Step(0.02f);
		field<syvelin.Unity.IEveClientController>("m_eve").Start("127.0.0.1", (ushort)_port, "admin", strPassword);
		msSceneController _ctrl = field<msSceneController>("ctrl");
		if (strPassword == "password")
		{
			// Waits until the main list exists and holds both main bars, then steps one 0.5 s
			// frame.
			frames(() => _ctrl.MainList != null && _ctrl.MainList.ChildCount == 2);
			Engine.Step(0.5f);
		}
		return _ctrl;
	}

	private static void settle()
	{
		// Twenty 50 ms frames with 5 ms sleeps give one second of game time and at least 100 ms of
		// wall time for replies to arrive.
		for (int i = 0; i < 20; i++)
		{
			Engine.Step(0.05f);
			System.Threading.Thread.Sleep(5);
		}
	}

	// clicks the main bar icon and waits until its list has the number of rows
	private void open(msSceneController oCtrl, int index, syvelinIGui3dListProController oList, int count)
	{
		// index chooses the main bar icon: 0 opens House, which is asserted below, and 1 opens the
		// bar with tabs.
		click(screen(oCtrl.MainList.item.gameObject.GetComponentsInChildren<syvelinGui3dEveIconPro>()[index].syvelinController.item.transform));
		frames(() => oList.children.Count == count);
		Engine.Step(0.5f);
	}

	[Fact]
	public void EveModelOpensAMainBarAndItsSwitchRowSetsTheControllerValue()
	{
		msSceneController _ctrl = start();
		open(_ctrl, 0, _ctrl.RowList.list, 5);
		Assert.Equal("House", _ctrl.CurrentNode.data.name);

		syvelinIGui3dEveRowSwitchProController _light = (syvelinIGui3dEveRowSwitchProController)_ctrl.RowList.list.children[0];
		// The switch row must first show the device's on value; the click then turns it off.
		frames(() => _light.GetValue());
		click(screen(_light.item.transform.Find("button")));
		frames(() => !_light.isFeedbackBarVisible);
		Assert.False(_light.GetValue());
		// The client's scene model must then hold 0 for component 2001 as well.
		Assert.Equal(0, ((syvelin.Eden.SceneGraph.Switch)field<syvelin.Unity.IEveClientController>("m_eve").scene.data.scene.components["2001"][0]).value);
	}

	[Fact]
	public void AShutterValueComingBackFromTheControllerIsNotSentAgain()
	{
		msSceneController _ctrl = start();
		open(_ctrl, 0, _ctrl.RowList.list, 5);
		syvelinIGui3dEveRowShutterProController _shutter = (syvelinIGui3dEveRowShutterProController)_ctrl.RowList.list.children[3];
		List<Transform> _buttons = new List<Transform>();
		// Keeps the children named button, in child order.
		for (int i = 0; i < _shutter.item.transform.childCount; i++) if (_shutter.item.transform.GetChild(i).name == "button") _buttons.Add(_shutter.item.transform.GetChild(i));
		// up, then down
		click(screen(_buttons[1]));
		settle();
		click(screen(_buttons[0]));
		settle();
		// Counts "Set 2004" in the log, waits another second and counts again. Equal counts mean
		// the value echoed back did not cause a second send. Split gives one piece more than the
		// number of matches, and that cancels out in the comparison.
		int _sent = _log.ToString().Split("Set 2004").Length;
		settle();
		Assert.Equal(_sent, _log.ToString().Split("Set 2004").Length);
		Assert.Equal(1, _shutter.GetValue());
	}

	[Fact]
	public void BackShowsTheMainListAndLogoutTheLogin()
	{
		msSceneController _ctrl = start();
		open(_ctrl, 0, _ctrl.RowList.list, 5);
		// Back must show the main list at once. After one 0.5 s frame, Logout must show the login.
		click(screen(field<syvelinIGui3dButtonProController>("_back").item.transform));
		Assert.True(_ctrl.MainList.item.isActive);
		Engine.Step(0.5f);
		click(screen(field<syvelinIGui3dButtonProController>("_logout").item.transform));
		Assert.True(field<syvelinIGui3dLoginProController>("login").item.isActive);
	}

	[Fact]
	public void GardenShowsItsTabsAndATabItsRows()
	{
		msSceneController _ctrl = start();
		open(_ctrl, 1, _ctrl.TabList.list, 2);
		// Clicks the second tab; its seven rows and the current node Lawn are then checked.
		click(screen(_ctrl.TabList.list.children[1].item.transform));
		frames(() => _ctrl.RowList.list.children.Count == 7);
		Assert.Equal("Lawn", _ctrl.CurrentNode.data.name);
	}

	[Fact]
	public void RGBRowOpensItsPopUpWhosePresetSetsTheLight()
	{
		msSceneController _ctrl = start();
		open(_ctrl, 0, _ctrl.RowList.list, 5);
		click(screen(_ctrl.RowList.list.children[4].item.transform.Find("button")));
		click(screen(GameObject.Find("popUp").GetComponentInChildren<syvelinGui3dEveRGBPro>().transform.Find("_presetsHandler/button0")));
		syvelin.Eden.SceneGraph.RGBLight _rgb = (syvelin.Eden.SceneGraph.RGBLight)field<syvelin.Unity.IEveClientController>("m_eve").scene.data.scene.components["2005"][0];
		// Waits until the scene's RGB component 2005 holds the expected value; frames asserts on
		// timeout.
		frames(() => _rgb.value == 4294958335);
	}

	[Fact]
	public void AWrongPasswordFlashesTheDownloadSliderForASecond()
	{
		start("wrong");
		syvelinIGui3dSliderProController _slider = field<syvelinIGui3dSliderProController>("_downloadSlider");
		frames(() => _slider.item.isActive);
		Assert.Contains("Error:AuthenticationFailed", _log.ToString());
		// Two 0.6 s frames make 1.2 s, which is past the one second the slider should show, so it
		// must be hidden by then.
		Engine.Step(0.6f);
		Engine.Step(0.6f);
		Assert.False(_slider.item.isActive);
	}

	[Fact]
	public void MsTestOpensTheRemoteControlPopUpFromItsRow()
	{
		_host.AddComponent<msTest>();
		Engine.Step(0.02f);
		// msTest must build an object named test whose button opens the remote control pop-up.
		click(screen(GameObject.Find("test").transform.Find("button")));
		Assert.NotNull(GameObject.Find("popUp").GetComponentInChildren<syvelinGui3dEveRemoteControlPro>());
	}

	[Fact]
	public void RowsHiddenAfterTheStreamsAreCleanedStopNothing()
	{
		syvelin.Unity.Gui.System.Init(_host.AddComponent<MediaStreamManager>(), 60, false, syvelinEGui3dSkinPro.Eve);
		// The only check is that OnHideRow after Clean does not throw.
		MediaStreamManager.Clean();
		MediaStreamManager.OnHideRow();
	}
}
