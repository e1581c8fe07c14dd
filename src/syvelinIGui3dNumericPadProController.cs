/*
 * Declares a numeric pad that exposes its number buttons as an array, the last number as an int,
 * and a number callback.
 */
using UnityEngine;

public interface syvelinIGui3dNumericPadProController : syvelinIGui3dBaseController
{
    syvelinIGui3dButtonProController[] numbers { get; }
    int lastNumber { get; }

    void Update();

    syvelinGui3dNumericPadProNumberEvent onNumberCallback { get; set; }
}
