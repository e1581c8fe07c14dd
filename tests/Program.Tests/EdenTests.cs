using System;
using System.IO;
using syvelin.Storage.Data;
using UnityEngine;
using Xunit;

// eden_main against the controller stand-in on 127.0.0.1:18000, the address a login types.
[Collection("Gui")]
public class EdenTests : GuiFixture, IDisposable
{
	private string _dir = Path.Combine(Path.GetTempPath(), "eden-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// These old values are captured at construction, so that Dispose can put the process-wide
	/// state back after the test.
	/// </summary>
	private string _oldDataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
	private string _oldPathDb = Setting.pathDb;
	private EveController.Controller _device = new EveController.Controller(Path.Combine(AppContext.BaseDirectory, "eve.eden"));
	private StringWriter _log = new StringWriter();
	private TextWriter _out = System.Console.Out;
	private syvelinIEdenSceneController _scene;
	private int _port;

	public EdenTests()
	{
		// Points the data path at the per-test folder, which Dispose deletes recursively.
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _dir);
		// The port that Start returns is the one every login in these tests passes in.
		_port = _device.Start(0);
		// Console text goes to _log from here on, and the waits poll it; a timeout message prints
		// all of it.
		System.Console.SetOut(_log);
		syvelin.Unity.Gui.System.Term(); // eden_main starts the gui itself
		_scene = _host.AddComponent<eden_main>().syvelinIEdenSceneController;
		// One 20 ms frame lets the new component run before any test uses _scene.
		Engine.Step(0.02f);
	}

	void IDisposable.Dispose()
	{
		base.Dispose();
		_device.Stop();
		System.Console.SetOut(_out);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _oldDataPath);
		Setting.pathDb = _oldPathDb;
		Directory.Delete(_dir, true);
	}

	private void frames(Func<bool> done)
	{
		// Steps 20 ms frames, with a 2 ms sleep between them, until done holds or 10 s of wall
		// time pass. The assert then fails with the whole log if done still does not hold.
		for (DateTime _end = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < _end; System.Threading.Thread.Sleep(2)) Engine.Step(0.02f);
		Assert.True(done(), "timed out: " + _log);
	}

	private static T find<T>() where T : Component
	{
		// Returns T from the first object that has one; if no object has it, Find gives null and
		// the call on it throws.
		return objects.Find(o => o.GetComponent<T>() != null).GetComponent<T>();
	}

	private void connect()
	{
		_scene.client.LoginStart("127.0.0.1", (ushort)_port, "admin", "password", "Home");
		// The Tank parameter line serves as the signal that the login finished and the parameter
		// values arrived.
		frames(() => _log.ToString().Contains("parameter Tank (2021) = 0.75 m3"));
	}

	[Fact]
	public void TheClientConnectsAndBuildsThePlantAndItsParameters()
	{
		connect();
		Assert.Contains("Eden: 127.0.0.1 is 127.0.0.1", _log.ToString());
		Assert.Contains("    Switch Ceiling light (2001)", _log.ToString());
		Assert.Contains("parameter Pump (2006) = 0", _log.ToString());
		Assert.False(_scene.login.item.isActive);
	}

	[Fact]
	public void AChartAndABarGraphGetTheControllerValues()
	{
		connect();
		syvelinIGui3dChartController _chart = find<syvelinEdenChart>().syvelinIGui3dChartController;
		Assert.Equal(EChartType.Column, _chart.meshChart.eType);
		Assert.Equal(10f, _chart.max);
		Assert.Equal(0.75f, find<syvelinEdenBarGraph>().syvelinIGui3dBarGraphController.value);
	}

	[Fact]
	public void ABarGraphValueSentComesBackFromTheController()
	{
		connect();
		syvelinEdenBarGraph _bar = find<syvelinEdenBarGraph>();
		// waitingResponse must be set at once after SendValue, and it must be clear once the bar
		// shows 0.5 again.
		_bar.syvelinIEdenParameterController.SendValue("0.5 m3");
		Assert.True(_bar.syvelinIEdenParameterController.waitingResponse);
		frames(() => _bar.syvelinIGui3dBarGraphController.value == 0.5f);
		Assert.False(_bar.syvelinIEdenParameterController.waitingResponse);
	}

	[Fact]
	public void AWrongPasswordKeepsTheLoginAndBuildsNoPlant()
	{
		// No place name is passed here, unlike the call in connect.
		_scene.client.LoginStart("127.0.0.1", (ushort)_port, "admin", "wrong");
		frames(() => _log.ToString().Contains("Eden: AuthenticationFailed"));
		Assert.DoesNotContain("Eden: plant", _log.ToString());
		Assert.True(_scene.login.item.isActive);
	}

	[Fact]
	public void ALoginAddedInTheListIsSavedAndMarkedFavorite()
	{
		syvelinGui3dLogin2Controller _login = (syvelinGui3dLogin2Controller)_scene.login;
		// Clicks the title bar's right button first. After the title and address are filled in, it
		// clicks the left button and then the item's favourite toggle. A fresh syvelinAccounts
		// loaded from storage must then list that host as its first favourite.
		click(_login.titleBar.right);
		syvelinIGui3dLogin2ItemController _item = _login.sharedItemView.currentItem;
		_login.sharedItemView.titleValue = "Home";
		_login.sharedItemView.ipAddressValue = "127.0.0.1";
		click(_login.titleBar.left);
		click(_item.favoriteItem);
		syvelinAccounts _accounts = new syvelinAccounts();
		_accounts.LoadStorage();
		Assert.Equal("127.0.0.1", _accounts.favoriteAccounts[0].host);
	}
}
