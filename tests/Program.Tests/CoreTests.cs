/*
 * Checks four core pieces without any scene: the Setting database, a Tree, a week timer and a
 * collection of week timers. The Setting test points Setting.pathDb at a fresh temporary folder.
 * It then runs a full save, load and delete cycle for resolve records, logins and stored MD5
 * values. The timer tests count events, and they read the events back from the timer's JSON text.
 * The collection test checks that a copy keeps the default timer, and that a timer handed out by a
 * copy still has its event after the copy is collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using syvelin;
using syvelin.Storage.Data;
using Xunit;

/// <summary>
/// Tests in one xUnit collection run one after another, never in parallel with each other, which
/// matters here because Setting.pathDb is static.
/// </summary>
[Collection("Setting")]
public class CoreTests
{
	[Fact]
	public void SettingRoundTripsWithParameters()
	{
		// A GUID in the folder name gives each run its own database file, and the finally block
		// deletes that folder again.
		string _dir = Path.Combine(Path.GetTempPath(), "setting-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_dir);
		try
		{
			Setting.pathDb = Path.Combine(_dir, "setting.eden");
			Setting.Create();
			// The apostrophes and double quotes here, and the SQL fragment in the password below,
			// must come back exactly as they were saved.
			string _name = "O'Brien's \"home\"";
			Setting.SaveLoginResolve(new Setting.LoginResolve { NAME = _name, DATA = "{\"serial\":\"1\"}" });
			Assert.Equal("{\"serial\":\"1\"}", Setting.LoadLoginResolve(_name).DATA);
			Setting.SaveLogin(new Setting.Login { NAME = _name, HOST = "127.0.0.1", USER = "u", PASSWORD = "p'; DROP TABLE LOGIN; --" }, false);
			Setting.SetFavoriteLogin(_name, true);
			List<Setting.Login> _logins = Setting.LoadAllLogins();
			Assert.Single(_logins);
			Assert.Equal("p'; DROP TABLE LOGIN; --", _logins[0].PASSWORD);
			Assert.Equal(1, _logins[0].FAVORITE);
			Setting.SaveLocalDbMd5(new Setting.LocalDbMb5 { SERVER = "s1", MD5 = "abc" });
			Assert.Equal("abc", Setting.LoadLocalDbMd5("s1").MD5);
			// A server with no stored record gives null, not an empty record.
			Assert.Null(Setting.LoadLocalDbMd5("s2"));
			Setting.DeleteLoginResolve(_name);
			Setting.DeleteLogin(_name);
			Assert.Null(Setting.LoadLoginResolve(_name));
			Assert.Empty(Setting.LoadAllLogins());
		}
		finally
		{
			Directory.Delete(_dir, true);
		}
	}

	[Fact]
	public void TreeTraversesDepthFirst()
	{
		Tree<string> _root = new Tree<string>("root");
		Tree<string> _a = _root.AddChild("a");
		_a.AddChild("a1");
		_root.AddChild("b");
		// The order is depth-first pre-order, so a's child a1 comes before a's sibling b, giving
		// root, a, a1, b.
		List<string> _order = Tree<string>.Traverse(_root).ConvertAll(n => n.data);
		Assert.Equal(new[] { "root", "a", "a1", "b" }, _order);
		Assert.Same(_root, _a.parent);
		Assert.Equal(2, _root.children.Count);
	}

	[Fact]
	public void WeekTimerCountsAndWritesItsEventsAfterARemove()
	{
		syvelinTimerWeek _timer = new syvelinTimerWeek("t", 1);
		_timer.AddEvent(8, 0, 0, 0x7F, "1");
		// Both 8:00 events are the same apart from their last argument, and both are counted,
		// which makes three events in all.
		_timer.AddEvent(8, 0, 0, 0x7F, "2");
		syvelinTimerWeek.Event _last = _timer.AddEvent(9, 0, 0, 0x7F, "0");
		Assert.Equal(3, _timer.EventsCount);
		_timer.RemoveEvent(_last);
		Assert.Equal(2, _timer.EventsCount);
		// The serialized events array must shrink along with EventsCount after the remove.
		Assert.Equal(2, JSON.Parse(_timer.ToString())["events"].AsArray.Count);
	}

	[Fact]
	public void WeekTimerCollectionCopiesItsDefaultAndLeavesItsTimersWhenCollected()
	{
		syvelinTimerWeekCollection _timers = new syvelinTimerWeekCollection();
		_timers.AddTimerWeek("a", 1);
		_timers.AddTimerWeek("b", 2, true).AddEvent(8, 0, 0, 0x7F, "1");
		syvelinTimerWeekCollection _copy = new syvelinTimerWeekCollection(_timers);
		Assert.True(_copy.IsDefaultTimerWeek("b"));
		Assert.Equal(2u, _copy.GetDefaultTimerID());

		// copiedTimer returns a timer from a copy that nothing holds afterwards, and the forced
		// collection and finalizer run must leave that timer with its one event.
		syvelinTimerWeek _timer = copiedTimer(_timers);
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Assert.Equal(1, _timer.EventsCount);
	}

	// a timer of a copy of the collection, the copy left to the collector
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static syvelinTimerWeek copiedTimer(syvelinTimerWeekCollection oTimers)
	{
		// NoInlining keeps this frame separate, so the copy is unreachable once the method returns
		// and can be finalized.
		return new syvelinTimerWeekCollection(oTimers).GetTimerWeekByName("b");
	}
}
