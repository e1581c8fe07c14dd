//
// Delegates
//
public delegate void syvelinModalRegionFocusCallback();
