/*
 * Declares delegates and a beacon receiver interface whose Start and Stop sit beside scan-start
 * and scan-stop callbacks. Beacons are passed as UnityEngine.Object, one at a time for arrival and
 * for going out of range, or as a list when the range changes. The receiver does not derive from
 * the base controller interface.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//
// Delegates
//
public delegate void syvelinOnBeaconScanStartCallback(syvelinIIBeaconReceiverController sender);
public delegate void syvelinOnBeaconScanStopCallback(syvelinIIBeaconReceiverController sender);
public delegate void syvelinOnBeaconRangeChangedCallback(syvelinIIBeaconReceiverController sender, List<UnityEngine.Object> beacons);
public delegate void syvelinOnBeaconArrivedCallback(syvelinIIBeaconReceiverController sender, UnityEngine.Object beacon);
public delegate void syvelinOnBeaconOutOfRangeCallback(syvelinIIBeaconReceiverController sender, UnityEngine.Object beacon);


public interface syvelinIIBeaconReceiverController
{
    //
    // Events
    //
    syvelinOnBeaconScanStartCallback onScanStart { get; set; }
    syvelinOnBeaconScanStopCallback onScanStop { get; set; }
    syvelinOnBeaconRangeChangedCallback onRangeChangedCallback { get; set; }
    syvelinOnBeaconArrivedCallback onArrivedCallback { get; set; }
    syvelinOnBeaconOutOfRangeCallback onOutOfRangeCallback { get; set; }

    void Start();
    void Stop();
}
