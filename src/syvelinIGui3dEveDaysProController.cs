/*
 * Defines a day picker with one selected day, an edit mode, and a read-only list of selected days.
 */
using System.Collections.Generic;

public interface syvelinIGui3dEveDaysProController : syvelinIGui3dBaseController
{
  int selectedDay { get; set; }
  syvelinGui3dEveDaysChangeProEvent onDayChangeCallback { get; set; }
  syvelinGui3dEveDaysChangeProEvent onDaysChangeCallback { get; set; }
  bool editMode { get; set; }
  List<int> GetSelectedDayList { get; }
}
