/*
 * Declares snapshot start and stop callbacks without arguments, and a first-frame callback that
 * takes a float progress.
 */
using UnityEngine;

//
// Delegates
//
public delegate void syvelinImageSnapshotOnStartCallback();
public delegate void syvelinImageSnapshotOnFirstFrameCallback(float progress);
public delegate void syvelinImageSnapshotOnStopCallback();
