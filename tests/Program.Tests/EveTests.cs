using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using syvelin;
using syvelin.Eden.SceneGraph;
using syvelin.Storage.Data;
using syvelin.Unity;
using UnityEngine;
using Xunit;

// Settings and the data folder are process-wide: these tests run alone, after the parallel ones.
[CollectionDefinition("Eve", DisableParallelization = true)]
public class EveCollection { }

/// <summary>
/// Shares the non-parallel Eve collection with EveModelTests, since both change Setting.pathDb and
/// UNITY_DATA_PATH.
/// </summary>
[Collection("Eve")]
public class EveTests : IDisposable
{
	private string _dir = Path.Combine(Path.GetTempPath(), "eve-" + Guid.NewGuid().ToString("N"));
	private string _oldDataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
	private string _oldPathDb = Setting.pathDb;
	private EveController.Controller _device = new EveController.Controller(Path.Combine(AppContext.BaseDirectory, "eve.eden"));
	private int _port;
	private EveClientController _eve = new EveClientController();
	private List<string> _errors = new List<string>();
	private List<float> _loading = new List<float>();
	private int _ready;

	public EveTests()
	{
		Directory.CreateDirectory(_dir);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _dir);
		Setting.pathDb = Path.Combine(_dir, "setting.eden");
		Setting.Create();
		_port = _device.Start(0);
		_eve.Init(null);
		// These callbacks record every error text, every download percentage and the number of
		// ready events, and the tests assert on those.
		_eve.onErrorCallback += (sender, info) => _errors.Add(info);
		_eve.onSceneLoadingCallback += (sender, download) => _loading.Add(download.percentage);
		_eve.onSceneReadyCallback += (sender) => _ready++;
	}

	public void Dispose()
	{
		_eve.Stop();
		_device.Stop();
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", _oldDataPath);
		Setting.pathDb = _oldPathDb;
		Directory.Delete(_dir, true);
	}

	private void pump(Func<bool> done)
	{
		DateTime _end = DateTime.UtcNow.AddSeconds(10);
		while(!done() && DateTime.UtcNow < _end)
		{
			// The client is moved on by calling Update in this loop every 2 ms, for up to 10 s; on
			// timeout the assert lists the errors.
			_eve.Update();
			Thread.Sleep(2);
		}
		Assert.True(done(), "timed out; errors: " + string.Join(" | ", _errors));
	}

	private Scene login()
	{
		_eve.Start("127.0.0.1", (ushort)_port, "admin", "password");
		pump(() => _ready > 0);
		// The as cast gives null if the scene data is not a Scene.
		return _eve.scene.data as Scene;
	}

	[Fact]
	public void LoginDownloadsConfigurationWithProgressAndBuildsScene()
	{
		Scene _scene = login();
		Assert.True(_errors.Count == 0, string.Join(" | ", _errors));
		// Needs at least two reports, the first above 0 and the last below 1, each strictly
		// greater than the one before: 0.25, 0.5, 0.75 passes; 0.5, 0.5 fails.
		Assert.True(_loading.Count >= 2);
		Assert.True(_loading[0] > 0f && _loading[_loading.Count - 1] < 1f);
		for(int i = 1; i < _loading.Count; i++) Assert.True(_loading[i] > _loading[i - 1]);
		Assert.Equal(EveController.Controller.SerialNumber, _eve.serverSerial);
		Assert.Equal(EPriorityLevel.Level_Admin, _eve.clientPriority);
		Assert.False(_scene.isGuiMapStyle);
		Assert.Equal(2, _eve.scene.children.Count);
		Assert.IsType<Switch>(_eve.scene.children[0].children[0].data);
		Assert.Equal("Warm white", _scene.colorPresets[0].name);
	}

	[Fact]
	public void WrongPasswordRaisesError()
	{
		_eve.Start("127.0.0.1", (ushort)_port, "admin", "wrong");
		pump(() => _errors.Count > 0);
		Assert.StartsWith("AuthenticationFailed", _errors[0]);
		Assert.False(_eve.isReady);
		Assert.Equal(0, _ready);
	}

	[Fact]
	public void QueryAllParametersGivesTheDeviceValues()
	{
		Scene _scene = login();
		Slider _dimmer = _scene.components["2003"][0] as Slider;
		Switch _light = _scene.components["2001"][0] as Switch;
		List<Base> _changed = new List<Base>();
		// Only changes credited to EChanger.Eve are collected, so waiting for three means the
		// dimmer, the light and the RGB light each got a value from the device.
		_dimmer.onValueChangeCallback = (sender, eChanger) => { if(eChanger == EChanger.Eve) _changed.Add(sender); };
		_light.onValueChangeCallback = _dimmer.onValueChangeCallback;
		_scene.components["2005"][0].onValueChangeCallback = _dimmer.onValueChangeCallback;
		_eve.QueryAllParametersValue();
		pump(() => _changed.Count == 3);
		Assert.Equal(0.5f, _dimmer.value);
		Assert.Equal(1, _light.value);
		Assert.Equal(0xFF0000FFu, (_scene.components["2005"][0] as RGBLight).value);
		Assert.NotNull(_eve.logic.GetParameter(2004));
	}

	[Fact]
	public void ModelChangeIsDispatchedAndComesBackFromEve()
	{
		Scene _scene = login();
		ColorPreset _preset = _scene.colorPresets[0];
		Switch _pump = _scene.components["2006"][0] as Switch;
		List<string> _seen = new List<string>();
		// A change credited to the model is sent to the device with DispatchNodeValue. The echo
		// then comes back credited to Eve, which makes four entries: the two Model changes first,
		// then the two Eve ones, in call order.
		PtrOnValueChange _onChange = (sender, eChanger) =>
		{
			_seen.Add(sender.name + ":" + eChanger);
			if(eChanger == EChanger.Model) _eve.DispatchNodeValue(sender);
		};
		_preset.onValueChangeCallback = _onChange;
		_pump.onValueChangeCallback = _onChange;
		_preset.SetValue(0xFF0000FFu);
		_pump.SetValue((byte)1);
		pump(() => _seen.Count == 4);
		Assert.Equal(new[] { "Warm white:Model", "Pump:Model", "Warm white:Eve", "Pump:Eve" }, _seen);
		Assert.Equal(0xFF0000FFu, _preset.value);
		// After the echo the pump must no longer wait, and the device's parameter 2006 must read
		// 1.
		Assert.False(_pump.isWaitingResponse);
		Assert.Equal(1, _eve.logic.GetParameter(2006).GetAsUChar());
	}

	[Fact]
	public void KnownDbMd5SkipsDownloadOnNextLogin()
	{
		login();
		// The first login stores the device's MD5 under its serial. After Stop, the second login
		// must report no download progress at all and still build both top-level nodes.
		Assert.Equal(_device.md5, _eve.serverDbMd5);
		Assert.Equal(_device.md5, Setting.LoadLocalDbMd5(EveController.Controller.SerialNumber).MD5);
		_eve.Stop();
		_loading.Clear();
		_ready = 0;
		login();
		Assert.Empty(_loading);
		Assert.Equal(_device.md5, _eve.clientDbMd5);
		Assert.Equal(2, _eve.scene.children.Count);
	}

	// the saved addresses: the unreachable one gives way to the other on the port the client was started with
	[Fact]
	public void UnreachableHostFallsBackToTheOtherAddress()
	{
		Setting.SaveLoginResolve(new Setting.LoginResolve { NAME = "Connection Name", DATA = "{\"localip\":\"127.0.0.1\",\"remoteip\":\"127.0.0.2\"}" });
		_eve.Start("127.0.0.2", (ushort)_port, "admin", "password");
		pump(() => _ready > 0);
		Assert.Equal("127.0.0.1", _eve.currentAddress);
		Assert.Equal(_port, ((syvelin.Eden.TcpClientEve.Client)_eve.commands).commandClient.port);
	}

	[Fact]
	public void TagsFindNodes()
	{
		Scene _scene = login();
		List<Base> _nodes = _scene.GetNodesByTags(new List<string> { "light", "power", "pump" });
		// The result is compared as a list, so the order of the nodes counts as well as which ones
		// are found.
		Assert.Equal(new[] { "Ceiling light", "Socket", "Dimmer", "RGB light", "Pump" }, _nodes.ConvertAll(n => n.name));
	}

	[Fact]
	public void IconsOfTopLevelNodesHaveTextures()
	{
		Scene _scene = login();
		ResourcesManager _resources = new ResourcesManager();
		foreach(SourceImage _image in _scene.images.Values)
		{
			// Each image is registered under its id, and its selected form, if any, under the id
			// plus "_selected". Lookups then use each top-level node's first icon source id.
			_resources.CreateTexture2D(_image.id, _image.data);
			if(_image.dataSelected != null) _resources.CreateTexture2D(_image.id + "_selected", _image.dataSelected);
		}
		List<string> _sizes = new List<string>();
		foreach(Tree<Base> _child in _eve.scene.children)
		{
			Texture2D _texture = _resources.GetTexture2D(_child.data.icons[0].srcId);
			_sizes.Add(_texture.width + "x" + _texture.height);
		}
		// The top-level icons are 1x1 and 2x2, in child order.
		Assert.Equal(new[] { "1x1", "2x2" }, _sizes);
		Assert.Equal(1, _resources.GetTexture2D("home_selected").width);
	}
}
