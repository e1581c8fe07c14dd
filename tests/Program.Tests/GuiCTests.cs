/*
 * Exercises days, numeric pad, event editor, event summary, line border, timer and calendars by
 * clicking at world offsets from the center of a widget or at the center of a control. The local
 * click overload adds the offset to the item's bounds center and converts it to pixels through the
 * main camera. centered sizes, centers and updates a widget, then steps once. timer builds a
 * shared timer with two timers on day 0, and clickDay maps a date to its cell on a 7 × 7 calendar.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Gui")]
public class GuiCTests : GuiFixture
{
	// click on the point of the world at offset from the center of item
	private static void click(syvelinIGui3dItem item, float x, float y)
	{
		// The offset keeps the item's z. For example, click(_timer.item, -2f, 1.5f) on the 7 × 8
		// timer hits 2 left of and 1.5 above its center.
		Vector3 _screen = syvelin.Unity.Gui.System.mainCamera.camera.WorldToScreenPoint(item.bounds.center + new Vector3(x, y, 0f));
		click(_screen.x, _screen.y);
	}

	private T centered<T>(T controller, float width, float height) where T : syvelinIGui3dBaseController
	{
		controller.item.size = new Vector3(width, height, 0f);
		controller.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		controller.Update();
		Engine.Step(0.02f);
		return controller;
	}

	[Fact]
	public void ClicksOnTheDaysToggleTheirBitsButKeepTheLastOne()
	{
		syvelinIGui3dDaysProController _days = centered(syvelin.Unity.Gui.System.CreateDays(), 7f, 1f);
		_days.toggle = true;
		_days.alwaysOneSelected = true;
		_days.maskDays = syvelinGui3dDaysProController.MASK_TUSDAYS;
		int _changes = 0;
		_days.onChangeCallback += (sender) => _changes++;

		// Monday is added to the existing Tuesday bit.
		click(_days.days[0]);
		Assert.Equal(syvelinGui3dDaysProController.MASK_MONDAYS | syvelinGui3dDaysProController.MASK_TUSDAYS, _days.maskDays);
		Assert.True(_days.days[0].selected);
		// Clicking Tuesday clears it and leaves only Monday. Clicking Monday would then clear the
		// last bit, but alwaysOneSelected keeps it and no change is raised, so the count is 2.
		click(_days.days[1]);
		click(_days.days[0]);
		Assert.Equal(syvelinGui3dDaysProController.MASK_MONDAYS, _days.maskDays);
		Assert.Equal(2, _changes);
	}

	[Fact]
	public void ClickOnANumberOfThePadGivesIt()
	{
		// CreateNumbericPad is the factory's own spelling.
		syvelinIGui3dNumericPadProController _pad = centered(syvelin.Unity.Gui.System.CreateNumbericPad(), 3f, 4f);
		int _numbers = 0;
		_pad.onNumberCallback += (sender) => _numbers++;

		click(_pad.numbers[7]);
		click(_pad.numbers[0]);
		// lastNumber holds the most recent click, and each click raises onNumberCallback.
		Assert.Equal(0, _pad.lastNumber);
		Assert.Equal(2, _numbers);
	}

	[Fact]
	public void ThePadOfAnEventTypesItsTimeDigitByDigitAndBackAndDeleteAreHandedOn()
	{
		syvelinIGui3dEventProController _event = centered(syvelin.Unity.Gui.System.CreateEvent(), 3f, 6f);
		_event.hours = 7;
		_event.minutes = 30;
		int _back = 0, _delete = 0;
		_event.onBackCallback += (sender) => _back++;
		_event.onDeleteCallback += (sender) => _delete++;

		// Four pad clicks overwrite the digits of 07:30 in order; the expected result is 23:45,
		// hours first.
		foreach (int _number in new int[] { 2, 7, 4, 5 }) click(_event.numericPad.numbers[_number]);
		Assert.Equal(23, _event.hours);
		Assert.Equal(45, _event.minutes);
		Assert.Equal("23:45", _event.text.text);

		click(_event.days.days[6]);
		// The mask is ANDed with the Sunday bit, so only that bit is checked and any other days in
		// the mask are ignored.
		Assert.Equal(syvelinGui3dDaysProController.MASK_SUNDAYS, _event.maskDays & syvelinGui3dDaysProController.MASK_SUNDAYS);
		// The left title button hands on back and the right one hands on delete.
		click(_event.titleBar.buttonLeft);
		click(_event.titleBar.buttonRight);
		Assert.Equal(1, _back);
		Assert.Equal(1, _delete);
	}

	[Fact]
	public void AnEventSummaryShowsItsTimeAndDaysAndItsButtonsAreHandedOn()
	{
		syvelinIGui3dEventSummaryProController _summary = syvelin.Unity.Gui.System.CreateEventSummary();
		_summary.hours = 9;
		_summary.maskDays = 21;
		// Hours and mask are set before centered, so its Update builds the text from them.
		_summary = centered(_summary, 6f, 1f);
		int _state = 0, _time = 0, _value = 0;
		_summary.onStateCallback += (sender) => _state++;
		_summary.onEditTimeCallback += (sender) => _time++;
		_summary.onEditValueCallback += (sender) => _value++;
		// The hours are zero padded to two digits, followed by the day names of the mask.
		Assert.Equal("09:00 MO WE FR", _summary.text.text);

		// On the 6 wide summary, -2.5 is near the left end, where the state control toggles
		// disable. The center edits the time, and the value controller edits the value and becomes
		// selected.
		click(_summary.item, -2.5f, 0f);
		Assert.True(_summary.disable);
		click(_summary.item, 0f, 0f);
		click(_summary.valueController);
		Assert.True(_summary.valueController.selected);
		Assert.Equal(new int[] { 1, 1, 1 }, new int[] { _state, _time, _value });
	}

	[Fact]
	public void ALineBorderRoundsOnlyTheCornersOfItsMask()
	{
		syvelinIGui3dLineBorderProController _border = syvelin.Unity.Gui.System.CreateLineBorder();
		_border.cornersMask = 5;
		_border.steps = 4;
		_border = centered(_border, 2f, 1f);
		Mesh _line = _border.item.transform.Find("line").GetComponent<MeshFilter>().mesh;

		// two corners of 5 points and two of 1, each point an outer and an inner vertex
		Assert.Equal(24, _line.vertexCount);
		// The outer vertex of each point is at twice its index. Points 0 to 4 are the rounded top
		// left corner, starting one radius below the top; point 5 is the sharp top right corner.
		// Points 6 to 10 are the next rounded corner and point 11 is the sharp bottom left corner.
		Assert.Equal(new Vector3(1f, 0.5f, 0f), _line.vertices[5 * 2]);
		Assert.Equal(new Vector3(-1f, -0.5f, 0f), _line.vertices[11 * 2]);
		Assert.Equal(new Vector3(-1f, 0.5f - _border.radius, 0f), _line.vertices[0]);
	}

	private syvelinIGui3dTimerProController timer()
	{
		// Two timers and day 0, so only Monday events are shown.
		syvelinIGui3dTimerProController _timer = centered(syvelin.Unity.Gui.System.CreateTimer(), 7f, 8f);
		_timer.AddTimer("Week");
		_timer.AddTimer("Summer");
		_timer.currentDay = 0;
		return _timer;
	}

	[Fact]
	public void ATimerShowsTheEventsOfTheDayClickedAndItsTimers()
	{
		syvelinIGui3dTimerProController _timer = timer();
		syvelinIGui3dEventSummaryProController _monday = _timer.AddEvent(syvelinGui3dDaysProController.MASK_MONDAYS, 8, 0, false);
		syvelinIGui3dEventSummaryProController _tuesday = _timer.AddEvent(syvelinGui3dDaysProController.MASK_TUSDAYS, 9, 0, false);
		int _day = 0, _timers = 0;
		_timer.onDayCallback += (sender) => _day++;
		_timer.onTimerCallback += (sender) => _timers++;
		Assert.True(_monday.item.isActive);
		Assert.False(_tuesday.item.isActive);

		// days on the third row of eight, timers on the second
		click(_timer.item, -2f, 4f - 2.5f);
		Assert.Equal(1, _timer.currentDay);
		Assert.False(_monday.item.isActive);
		Assert.True(_tuesday.item.isActive);
		// The two timers split the 7 width into halves, and 1.75 is the center of the right one,
		// timer 1.
		click(_timer.item, 1.75f, 4f - 1.5f);
		Assert.Equal(1, _timer.currentTimer);
		Assert.Equal(new int[] { 1, 1 }, new int[] { _day, _timers });
	}

	[Fact]
	public void ATimerEditsAnEventInItsEventControllerAndRemovesItOnDelete()
	{
		syvelinIGui3dTimerProController _timer = timer();
		syvelinIGui3dEventProController _event = centered(syvelin.Unity.Gui.System.CreateEvent(), 3f, 6f);
		// Moved 1 toward the camera so the editor lies in front of the timer when shown, and
		// hidden until the timer opens it.
		_event.item.transform.position += new Vector3(0f, 0f, -1f);
		_event.item.isActive = false;
		_timer.SetEventController(_event);
		int _added = 0, _edited = 0, _removed = 0;
		_timer.onEventAddCallback += (sender, summary) => _added++;
		// The edit callback fires while the summary still has its old 8 and the editor has the new
		// 10; the summary takes 10 only afterwards.
		_timer.onEventEditCallback += (sender, edit, summary) => { _edited++; Assert.Equal(8, summary.hours); Assert.Equal(10, edit.hours); };
		// The back handler hides the editor, so the summary can be clicked again.
		_event.onBackCallback += (sender) => sender.item.isActive = false;
		_timer.onEventRemoveCallback += (sender, summary) => _removed++;
		syvelinIGui3dEventSummaryProController _summary = _timer.AddEvent(syvelinGui3dDaysProController.MASK_MONDAYS, 8, 0, false);

		click(_summary);
		Assert.True(_event.item.isActive);
		Assert.Equal(8, _event.hours);
		_event.hours = 10;
		click(_event.titleBar.buttonLeft);
		Assert.Equal(10, _summary.hours);

		click(_summary);
		// The right title button deletes the edited event. The count of 1 added comes from
		// AddEvent itself.
		click(_event.titleBar.buttonRight);
		Assert.Equal(new int[] { 1, 1, 1 }, new int[] { _added, _edited, _removed });
	}

	// centre of the day on a calendar of 7x7: the title bar on the first row, the weeks from monday below
	private static void clickDay(syvelinIGui3dYearCalendarProController calendar, DateTime date)
	{
		// (DayOfWeek + 6) % 7 makes Monday 0 and Sunday 6. For a month starting on a Wednesday
		// (DayOfWeek 3) the offset is 2, so its 10th gets index 11: column 4, row 1, clicked at x
		// 1, y 1 from the center.
		int _index = date.Day - 1 + ((int)new DateTime(date.Year, date.Month, 1).DayOfWeek + 6) % 7;
		click(calendar.item, -3f + _index % 7, 2f - _index / 7);
	}

	[Fact]
	public void ACalendarStaysBetweenMinAndMaxAndSelectsTheDaysClicked()
	{
		syvelinIGui3dYearCalendarProController _calendar = centered(syvelin.Unity.Gui.System.CreateYearCalendar(), 7f, 7f);
		_calendar.SelectMonthYear(new DateTime(2015, 5, 20));
		_calendar.min = new DateTime(2015, 4, 15);
		_calendar.max = new DateTime(2015, 5, 31);
		int _previous = 0, _next = 0, _changes = 0, _selected = 0;
		_calendar.onPreviousCallback += (sender) => _previous++;
		_calendar.onNextCallback += (sender) => _next++;
		_calendar.onChangeMonthCallback += (sender) => _changes++;
		_calendar.onDaySelectedCallback += (sender, button) => _selected++;

		// The next month would pass max, so the calendar stays in May and no next callback fires.
		click(_calendar.titleBar.buttonRight);
		Assert.Equal(new DateTime(2015, 5, 1), _calendar.currentMonthYear);
		click(_calendar.titleBar.buttonLeft);
		// The first back moves to April. The second would pass min's month, so it is refused and
		// previous and change each count 1.
		click(_calendar.titleBar.buttonLeft);
		Assert.Equal(new DateTime(2015, 4, 1), _calendar.currentMonthYear);
		Assert.Equal("April 2015", _calendar.titleBar.label);

		// The 10th lies before min, so it is not selected; only the 20th is.
		clickDay(_calendar, new DateTime(2015, 4, 10));
		clickDay(_calendar, new DateTime(2015, 4, 20));
		Assert.Equal(new DateTime(2015, 4, 20), _calendar.selectedDate);
		Assert.Equal(new DateTime[] { new DateTime(2015, 4, 20) }, _calendar.GetSelectedDays());
		Assert.Equal(new int[] { 1, 0, 1, 1 }, new int[] { _previous, _next, _changes, _selected });
	}

	[Fact]
	public void ADayClickedOnTheTimersCalendarGoesToTheCurrentTimer()
	{
		syvelinIGui3dYearTimerCalendarProController _calendar = centered(syvelin.Unity.Gui.System.CreateYearTimerCalendar(), 7f, 9f);
		_calendar.AddTimer("Summer");
		_calendar.AddTimer("Winter");
		_calendar.currentTimer = 1;
		// The day is set on timer 0, while timer 1 is current.
		_calendar.SetTimerDay(0, 2015, 5, 5);
		_calendar.SelectMonthYear(new DateTime(2015, 5, 1));
		int _timers = 0;
		_calendar.onTimerCallback += (sender) => _timers++;

		clickDay(_calendar.calendar, new DateTime(2015, 5, 5));
		// The click moves the day from timer 0 to the current timer 1, where it is stored as year,
		// month and day digits.
		Assert.Empty(_calendar.GetTimerDays(0));
		Assert.Equal(new string[] { "20150505" }, _calendar.GetTimerDays(1).ToArray());

		// timers on the second row of eight
		click(_calendar.item, -1.75f, 4.5f - 9f / 8f * 1.5f);
		Assert.Equal(0, _calendar.currentTimer);
		Assert.Equal(1, _timers);
		// Timer 0 has no days left, so switching to it leaves the calendar with no selection.
		Assert.Empty(_calendar.calendar.GetSelectedDays());
	}
}
