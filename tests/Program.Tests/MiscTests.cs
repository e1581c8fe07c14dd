/*
 * Tests the MJPEG stream reader against a local HTTP server, account storage on a temporary
 * settings database, and the Eve driver login against a local TCP device thread. The network tests
 * bind to loopback ports and poll the reader's or driver's queue up to 100 times, 50 ms apart,
 * since frames and events arrive from other threads. The account tests first point Setting.pathDb
 * at a new file and call Setting.Create, then check the lists either after LoadStorage or straight
 * after each change.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using syvelin.Eden;
using syvelin.Storage.Data;
using Xunit;

[Collection("Setting")]
public class MiscTests
{
	/// <summary>
	/// Waits about five seconds at most and returns null if no frame has arrived.
	/// </summary>
	static byte[] wait_frame(syvelin.Video.MjpegStream stream)
	{
		for(int i = 0; i < 100; i++)
		{
			byte[] _frame = stream.DequeueFrame();
			if(_frame != null) return _frame;
			Thread.Sleep(50);
		}
		return null;
	}

	[Fact]
	public void MjpegStreamReadsPartsWithAndWithoutLength()
	{
		// Port 0 lets the system choose a free port; the probe is stopped at once so HttpListener
		// can take that port.
		System.Net.Sockets.TcpListener _probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		_probe.Start();
		int _port = ((IPEndPoint)_probe.LocalEndpoint).Port;
		_probe.Stop();
		HttpListener _http = new HttpListener();
		_http.Prefixes.Add("http://127.0.0.1:" + _port + "/");
		_http.Start();
		try
		{
			_http.BeginGetContext(ar =>
			{
				HttpListenerContext _ctx = _http.EndGetContext(ar);
				_ctx.Response.ContentType = "multipart/x-mixed-replace; boundary=frame";
				_ctx.Response.SendChunked = true;
				// The first part declares Content-Length 4, so exactly "AB\r\n" is read even
				// though a blank line follows. The second declares none, so it runs to the CRLF
				// before the next boundary and keeps its inner CRLF: "XY\r\nZ".
				byte[] _body = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: 4\r\n\r\nAB\r\n\r\n--frame\r\nContent-Type: image/jpeg\r\n\r\nXY\r\nZ\r\n--frame--\r\n");
				_ctx.Response.OutputStream.Write(_body, 0, _body.Length);
				_ctx.Response.Close();
			}, null);

			syvelin.Video.MjpegStream _stream = new syvelin.Video.MjpegStream();
			string _error = null;
			_stream.onErrorCallback += (sender, info) => { _error = info.ToString(); };
			_stream.source = "http://127.0.0.1:" + _port + "/cam";
			_stream.Start();
			Assert.Equal("AB\r\n", Encoding.ASCII.GetString(wait_frame(_stream)));
			Assert.Equal("XY\r\nZ", Encoding.ASCII.GetString(wait_frame(_stream)));
			// After the closing boundary no third frame may be queued and no error reported.
			Assert.Null(_stream.DequeueFrame());
			Assert.Null(_error);
			_stream.Stop();
		}
		finally
		{
			_http.Close();
		}
	}

	[Fact]
	public void AccountsSaveLoadSortedAndRemove()
	{
		// A fresh folder per run keeps the database apart from other runs; it is deleted in
		// finally.
		string _dir = Path.Combine(Path.GetTempPath(), "accounts-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_dir);
		try
		{
			Setting.pathDb = Path.Combine(_dir, "setting.eden");
			Setting.Create();
			syvelinAccounts _accounts = new syvelinAccounts();
			foreach(string _name in new[] { "b", "a", "c" })
			{
				syvelinAccount _a = new syvelinAccount { name = _name, host = "127.0.0.1", user = "u" + _name, password = "p", isFavorite = _name != "c", color = "#fff", colorName = "white", image = new byte[] { 1, 2 } };
				// Changing from a name that is not stored adds the account.
				_accounts.ChangeStorage(new syvelinAccount { name = "none" }, _a);
			}
			_accounts.LoadStorage();
			// Favourites load sorted by name, a before b, even though b was added first. The
			// non-favourite c must be the only plain account, with its user and image read back.
			Assert.Equal(new[] { "a", "b" }, new[] { _accounts.favoriteAccounts[0].name, _accounts.favoriteAccounts[1].name });
			Assert.Single(_accounts.accounts);
			Assert.Equal("uc", _accounts.accounts[0].user);
			Assert.Equal(new byte[] { 1, 2 }, _accounts.accounts[0].image);

			// a becomes a2, no longer a favourite, c is unmarked, and b is removed. After loading,
			// no favourites remain and a2, saved without a colour, reads back a null colour.
			_accounts.ChangeStorage(_accounts.favoriteAccounts[0], new syvelinAccount { name = "a2", host = "127.0.0.1", isFavorite = false });
			_accounts.SetFavoriteStorage("c", false);
			_accounts.RemoveStorage("b");
			_accounts.LoadStorage();
			Assert.Empty(_accounts.favoriteAccounts);
			Assert.Equal(new[] { "a2", "c" }, new[] { _accounts.accounts[0].name, _accounts.accounts[1].name });
			Assert.Null(_accounts.accounts[0].color);
		}
		finally
		{
			Directory.Delete(_dir, true);
		}
	}

	// an account added in this session can be made favourite before the next load
	[Fact]
	public void AnAddedAccountTakesItsFavoriteAtOnce()
	{
		Setting.pathDb = Path.Combine(Path.GetTempPath(), "accounts-" + Guid.NewGuid().ToString("N") + ".eden");
		Setting.Create();
		syvelinAccounts _accounts = new syvelinAccounts();
		// Starting from an empty name adds the account.
		_accounts.ChangeStorage(new syvelinAccount { name = string.Empty }, new syvelinAccount { name = "New Account", host = "127.0.0.1" });
		_accounts.SetFavoriteStorage("New Account", true);
		_accounts.LoadStorage();
		// The file is deleted before the assert; the lists were already loaded into memory.
		File.Delete(Setting.pathDb);
		Assert.Equal("New Account", Assert.Single(_accounts.favoriteAccounts).name);
	}

	// the lists follow a removal, a change and a favourite before the next load
	[Fact]
	public void AccountListsFollowRemovalsChangesAndFavorites()
	{
		Setting.pathDb = Path.Combine(Path.GetTempPath(), "accounts-" + Guid.NewGuid().ToString("N") + ".eden");
		Setting.Create();
		syvelinAccounts _accounts = new syvelinAccounts();
		_accounts.ChangeStorage(new syvelinAccount { name = "none" }, new syvelinAccount { name = "a" });
		_accounts.ChangeStorage(new syvelinAccount { name = "none" }, new syvelinAccount { name = "b" });
		_accounts.LoadStorage();
		// Removing a must leave only b in memory at once, and changing b to c must replace it in
		// place.
		_accounts.RemoveStorage("a");
		Assert.Equal("b", Assert.Single(_accounts.accounts).name);
		_accounts.ChangeStorage(_accounts.accounts[0], new syvelinAccount { name = "c" });
		Assert.Equal("c", Assert.Single(_accounts.accounts).name);
		_accounts.SetFavoriteStorage("c");
		File.Delete(Setting.pathDb);
		// Marking c as a favourite must move it from accounts to favoriteAccounts.
		Assert.Empty(_accounts.accounts);
		Assert.Equal("c", Assert.Single(_accounts.favoriteAccounts).name);
	}

	[Fact]
	public void DriverEveLogsInAndReportsOpened()
	{
		System.Net.Sockets.TcpListener _listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		_listener.Start();
		string _login = null;
		// The device accepts only the first connection. As a background thread it cannot keep the
		// process alive if a read hangs.
		Thread _device = new Thread(() =>
		{
			using(System.Net.Sockets.TcpClient _c = _listener.AcceptTcpClient())
			{
				// The device side: reads the login query, answers Opened (0), then waits for the close.
				Stream _s = _c.GetStream();
				_login = EdenLogicProtocol.Read(_s).GetAsString();
				byte[] _reply = EdenLogicProtocol.Encode(Frame.FromByte(EdenLogicProtocol.Login, syvelin.EProtocolDataFrameScope.Response, 0));
				_s.Write(_reply, 0, _reply.Length);
				EdenLogicProtocol.Read(_s);
			}
		}) { IsBackground = true };
		_device.Start();
		DriverEve _driver = new DriverEve();
		try
		{
			// The port is the one the system gave the listener for port 0.
			_driver.Start("127.0.0.1", (ushort)((IPEndPoint)_listener.LocalEndpoint).Port, "admin", "password");
			IEdenEvent _event = null;
			// Polls for the first event up to 100 times, 50 ms apart.
			for(int i = 0; i < 100 && _event == null; i++) { Thread.Sleep(50); _event = _driver.DequeueEvent(); }
			Assert.NotNull(_event);
			Assert.Equal(TcpClient.EState.Opened, _event.eventCompleted.eState);
			// The login query must be the user, a newline, the password, a newline, then the
			// protocol name.
			Assert.Equal("admin\npassword\n" + EdenLogicProtocol.name, _login);
		}
		finally
		{
			// Both are stopped in finally, so a failed assert does not leave the driver or the
			// listener running.
			_driver.Stop();
			_listener.Stop();
		}
	}
}
