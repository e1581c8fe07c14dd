/*
 * Screen alignment and small maths helpers for Unity objects. syvelinAlignUtility projects a world
 * point to screen space with a camera, moves it so the point or its bounds sit at a screen edge,
 * corner or centre taken from syvelinSystem.width and height, and projects it back with the depth
 * kept, so callers get a world position to assign. FitObjectBoundsToScreen also reports how much
 * the bounds fall short of the visible world area. syvelinMathUtility gathers stateless helpers
 * for comparison, step rounding, normalisation, colour packing to and from hex strings and 32-bit
 * integers, random values, sine tables, piecewise gradients and aspect-preserving fitting.
 */
using System;
using UnityEngine;

using syvelin.Unity;
using syvelin.Unity.Gui;

public class syvelinAlignUtility
{
    public enum EMode
    {
        Top, Left, Bottom, Right, Center,
        TopLeft, TopRight, TopCenter,
        BottomLeft, BottomRight, BottomCenter
    }
    /// <summary>
    /// Aligns the point itself, ignoring the object's size: only the axes named by the mode are
    /// replaced, with 0, the full screen size or half of it. For a 1920 by 1080 screen, TopRight
    /// sets x to 1920 and y to 1080, while Left changes only x and leaves y where the point was.
    /// </summary>
    public static Vector3 ObjectPositionToScreen(syvelinAlignUtility.EMode eMode, syvelinGui3dOrthogonalCamera oCam, Vector3 globalPosition)
    {
        Vector3 _resultScreenPosition = oCam.syvelinCamera.WorldToScreenPoint(globalPosition);
        switch (eMode)
        {
            case EMode.Center:
                _resultScreenPosition.x = syvelinSystem.width * 0.5f;
                _resultScreenPosition.y = syvelinSystem.height * 0.5f;
                break;
            case EMode.Right:
                _resultScreenPosition.x = syvelinSystem.width;
                break;
            case EMode.Left:
                _resultScreenPosition.x = 0;
                break;
            case EMode.Top:
                _resultScreenPosition.y = syvelinSystem.height;
                break;
            case EMode.TopLeft:
                _resultScreenPosition.y = syvelinSystem.height;
                _resultScreenPosition.x = 0;
                break;
            case EMode.TopRight:
                _resultScreenPosition.y = syvelinSystem.height;
                _resultScreenPosition.x = syvelinSystem.width;
                break;
            case EMode.TopCenter:
                _resultScreenPosition.y = syvelinSystem.height;
                _resultScreenPosition.x = syvelinSystem.width * 0.5f;
                break;
            case EMode.Bottom:
                _resultScreenPosition.y = 0;
                break;
            case EMode.BottomLeft:
                _resultScreenPosition.y = 0;
                _resultScreenPosition.x = 0;
                break;
            case EMode.BottomRight:
                _resultScreenPosition.y = 0;
                _resultScreenPosition.x = syvelinSystem.width;
                break;
            case EMode.BottomCenter:
                _resultScreenPosition.y = 0;
                _resultScreenPosition.x = syvelinSystem.width * 0.5f;
                break;
        }
        // z still holds the depth from the first projection, so the point returns at the same
        // distance from the camera.
        return oCam.syvelinCamera.ScreenToWorldPoint(_resultScreenPosition);
    }
    /// <summary>
    /// Moves the object's pivot so its bounds, not its pivot, touch the chosen edge or sit centred.
    /// It keeps the pivot's screen offset from the projected bounds.min and bounds.max, so it
    /// relies on min projecting to the lower-left and max to the upper-right of the shape on
    /// screen.
    /// </summary>
    public static Vector3 ObjectBoundsToScreen(syvelinAlignUtility.EMode eMode, Camera oCam, Vector3 globalPosition, Bounds globalBounds)
    {
        Vector3 _resultScreenPosition = oCam.WorldToScreenPoint(globalPosition);
        switch (eMode)
        {
            case EMode.Center:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);

                    // For a 1920 wide screen with the bounds at x 250 to 450 and the pivot at 300:
                    // 960 - 100 + 50 = 910, so the bounds move to 860 to 1060, centred on 960.
                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                    _resultScreenPosition.y = syvelinSystem.height * 0.5f - (_max.y - _min.y) * 0.5f + (_resultScreenPosition.y - _min.y);
                }
                break;
            case EMode.Right:
                {
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    // Keeps the pivot's distance to the right edge of the bounds: with max at 400
                    // and the pivot at 300 on a 1920 wide screen, x becomes 1820 and the bounds'
                    // right edge lands on 1920.
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.Left:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    // With min at 250 and the pivot at 300, x becomes 50, so the bounds' left edge
                    // lands on 0.
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.Top:
                {
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                }
                break;
            case EMode.TopLeft:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    // Top placement uses only the projected max and bottom placement only the
                    // projected min; the centred axis needs both to get the width.
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.TopRight:
                {
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.TopCenter:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                }
                break;
            case EMode.Bottom:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                }
                break;
            case EMode.BottomLeft:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.BottomRight:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.BottomCenter:
                {
                    Vector3 _min = oCam.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                }
                break;
        }
        return oCam.ScreenToWorldPoint(_resultScreenPosition);
    }
    /// <summary>
    /// Same placement as the Camera overload, done through the orthogonal camera's syvelinCamera.
    /// </summary>
    public static Vector3 ObjectBoundsToScreen(syvelinAlignUtility.EMode eMode, syvelinGui3dOrthogonalCamera oCam, Vector3 globalPosition, Bounds globalBounds)
    {
        Vector3 _resultScreenPosition = oCam.syvelinCamera.WorldToScreenPoint(globalPosition);
        switch (eMode)
        {
            case EMode.Center:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);

                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                    _resultScreenPosition.y = syvelinSystem.height * 0.5f - (_max.y - _min.y) * 0.5f + (_resultScreenPosition.y - _min.y);
                }
                break;
            case EMode.Right:
                {
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.Left:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.Top:
                {
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                }
                break;
            case EMode.TopLeft:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.TopRight:
                {
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.TopCenter:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = syvelinSystem.height - _max.y + _resultScreenPosition.y;
                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                }
                break;
            case EMode.Bottom:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                }
                break;
            case EMode.BottomLeft:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = _resultScreenPosition.x - _min.x;
                }
                break;
            case EMode.BottomRight:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = syvelinSystem.width - _max.x + _resultScreenPosition.x;
                }
                break;
            case EMode.BottomCenter:
                {
                    Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
                    Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);
                    _resultScreenPosition.y = _resultScreenPosition.y - _min.y;
                    _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
                }
                break;
        }
        return oCam.syvelinCamera.ScreenToWorldPoint(_resultScreenPosition);
    }

    /// <summary>
    /// Centres the bounds on screen as the Center mode does and returns the matching pivot in
    /// outGlobalPosition. outAddScale is the visible world size minus the bounds' size: with a
    /// visible area 20 wide and bounds 8 wide, x is 12. The result is a difference in world units,
    /// not a factor.
    /// </summary>
    public static void FitObjectBoundsToScreen(syvelinGui3dOrthogonalCamera oCam, Vector3 globalPosition, Bounds globalBounds, out Vector3 outGlobalPosition, out Vector3 outAddScale)
    {
        outGlobalPosition = globalPosition;
        outAddScale = Vector3.zero;

        Vector3 _resultScreenPosition = oCam.syvelinCamera.WorldToScreenPoint(globalPosition);
        Vector3 _min = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.min);
        Vector3 _max = oCam.syvelinCamera.WorldToScreenPoint(globalBounds.max);

        _resultScreenPosition.x = syvelinSystem.width * 0.5f - (_max.x - _min.x) * 0.5f + (_resultScreenPosition.x - _min.x);
        _resultScreenPosition.y = syvelinSystem.height * 0.5f - (_max.y - _min.y) * 0.5f + (_resultScreenPosition.y - _min.y);
        Debug.Log("Screen Min  " + _min);
        Debug.Log("Screen Max  " + (_max));
        Debug.Log("Screen Size " + (_max - _min));

        outGlobalPosition = oCam.syvelinCamera.ScreenToWorldPoint(_resultScreenPosition);

        // Viewport corners 0,0 and 1,1 map to the world extremes of what the camera sees; their
        // difference is the visible world size.
        Vector3 _worldPointFullScreenMinimun = oCam.syvelinCamera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f));
        Vector3 _worldPointFullScreenMaximun = oCam.syvelinCamera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f));
        outAddScale = (_worldPointFullScreenMaximun - _worldPointFullScreenMinimun) - globalBounds.size;
    }

}

public class syvelinMathUtility
{
    public enum EOperands
    {
        Equal = 0, EqualLower, EqualGreather, Lower, Greather
    }
    /// <summary>
    /// Only Equal is handled, and it compares the ToString results, so the int 1 and the string "1"
    /// count as equal. Every other operand throws a NotImplemented syvelinException, which is
    /// logged and then rethrown to the caller.
    /// </summary>
    public static bool SimpleLogic(EOperands eOperand, object val0, object val1)
    {
        bool _isSameType = (val0.GetType() == val1.GetType());
        bool _result = false;

        try
        {
            switch (eOperand)
            {
                case EOperands.Equal:
                    _result = (val0.ToString() == val1.ToString());
                    break;
                default:
                    throw new syvelin.syvelinException(syvelin.EError.NotImplemented, "Operand " + eOperand + " not implemented");
            }
        }
        catch (Exception _e)
        {
            syvelin.Console.WriteLine(_e);
            throw;
        }
        return _result;
    }
    /// <summary>
    /// Rounds val to the nearest multiple of step, with halves going away from zero. For 7.3 and
    /// step 2: 3.65 is truncated to 3, giving 6; the remainder 1.3 is at least half a step, so the
    /// result is 8. An exact half, as 7 gives 6 plus 1, also rounds up to 8.
    /// </summary>
    public static double RoundWithStep(double val, double step, int digits = 6)
    {
        // Math.Round rejects a negative digit count, so it is clamped to 0 before val and step are
        // rounded.
        if (digits < 0) { digits = 0; }
        double _fractStep = System.Math.Round(step, digits);
        double _fractValue = System.Math.Round(val, digits);

        double _modulus = System.Math.Round(((long)(_fractValue / _fractStep)) * _fractStep, digits);
        double _result = _modulus;

        double _diffBetweenModulusAndValue = _fractValue - _modulus;
        // The long cast truncates toward zero, so for negative values the remainder is negative:
        // -7.3 gives -6 with remainder -1.3, whose size reaches half a step, so the result moves
        // down to -8.
        if (_diffBetweenModulusAndValue >= 0.0)
        {
            if (_diffBetweenModulusAndValue >= _fractStep * 0.5) { _result += _fractStep; }
        }
        else
        {
            if (Math.Abs(_diffBetweenModulusAndValue) >= _fractStep * 0.5) { _result += -_fractStep; }
        }
        return _result;
    }
    /// <summary>
    /// Maps min to 0 and max to 1: 5 in 0..10 gives 0.5. Values outside the range give results
    /// below 0 or above 1; equal min and max divide by zero.
    /// </summary>
    public static double NormalizedValueInRange(double value, double min, double max)
    {
        return (value - min) / (max - min);
    }
    public static float NormalizedValueInRange(float value, float min, float max)
    {
        return (value - min) / (max - min);
    }
    /// <summary>
    /// Reads the hex string as RRGGBBAA: "FF000080" gives r 255, g 0, b 0, a 128. Parsing a value
    /// above 7FFFFFFF gives a negative int, but the shifts and masks still pick out the right
    /// bytes. Shorter strings fill from the right, so "FF0000" gives r 0, g 255, b 0, a 0.
    /// </summary>
    public static Color ColorFromHex(string strColor = "11223344")
    {
        int _colorHex = System.Int32.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
        Color32 _rawColor = new Color32(
            (byte)((_colorHex >> 24) & 0xFF),
            (byte)((_colorHex >> 16) & 0xFF),
            (byte)((_colorHex >> 8) & 0xFF),
            (byte)((_colorHex) & 0xFF));

        return _rawColor;
    }
    public static string ColorToHex(Color32 color)
    {
        // Writes the same RRGGBBAA order that ColorFromHex reads, two upper-case hex digits per
        // channel.
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }
    /// <summary>
    /// The integer form uses the opposite order to the hex strings: red is the low byte and alpha
    /// the high byte, as ColorUint32FromColor packs them, so 0xFF0000FF is opaque red.
    /// </summary>
    public static Color ColorFromUint32(uint color)
    {
        return new Color32(
            (byte)(color & 0xFF),
            (byte)((color >> 8) & 0xFF),
            (byte)(((color) >> 16) & 0xFF),
            (byte)(((color) >> 24) & 0xFF)
            );
    }
    public static uint ColorUint32FromColor(Color32 color)
    {
        return (uint)color.r | (((uint)color.g) << 8) | (((uint)color.b) << 16) | (((uint)color.a) << 24);
    }

    public static Color CreateRandomColor()
    {
        // Alpha is random too, so the colour may be partly or fully transparent.
        return new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
    }
    /// <summary>
    /// Fills count samples of sin where each wave spans half a period. For count 4 and waves 1 the
    /// step is pi/4, giving 0, 0.707, 1, 0.707. A count of 0 returns an empty array, and waves 0
    /// gives all zeros.
    /// </summary>
    public static float[] CreateWave(int count, int waves = 1)
    {
        float[] _waves = new float[count];
        float _ratio = (Mathf.PI) / ((float)count / (float)waves);
        for (int s = 0; s < count; s++)
        {
            _waves[s] = Mathf.Sin(s * _ratio);
        }
        return _waves;
    }
    public static float CreateRandom(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// Unity's int Range excludes max, so this returns min to max - 1; the float overload above can
    /// return max itself.
    /// </summary>
    public static int CreateRandom(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// ranges is read in pairs (i, i+1), and each pair uses the colours at the same two indexes, so
    /// colors must be at least as long as ranges. The first pair holding delta wins. With colours
    /// [red, yellow, yellow, green], ranges [0, 0.5, 0.5, 1] and delta 0.75, the second pair blends
    /// yellow to green at 0.5. If no pair holds delta, the last colour is returned.
    /// </summary>
    public static Color Gradient(Color[] colors, float[] ranges, float delta)
    {
        for (int i = 0; i < ranges.Length; i += 2)
        {
            int _right = i + 1;
            if ((delta >= ranges[i]) && (delta <= ranges[_right]))
            {
                return Color.Lerp(colors[i], colors[_right], NormalizedValueInRange(delta, ranges[i], ranges[_right]));
            }
        }
        return colors[colors.Length - 1];
    }
    /// <summary>
    /// Shrinks content to fit inside container and keeps its x to y ratio; content already smaller
    /// is never enlarged. A container of 100 by 100 with content 200 by 50 gives ratio 4, so x
    /// becomes 100 and y 25; content 50 by 200 fails the height check, so y becomes 100 and x 25. z
    /// is always returned as 0.
    /// </summary>
    public static Vector3 LetterBox(Vector3 container, Vector3 content)
    {
        float _wx = container.x;
        float _wy = container.y;
        float _cx = content.x;
        float _cy = content.y;
        float _ar = _cx / _cy;
        if (_cx > _wx)
        {
            _cx = _wx;
            _cy = _cx / _ar;
        }
        if (_cy > _wy)
        {
            _ar = _cx / _cy;

            _cy = _wy;
            _cx = _cy * _ar;

        }

        return new Vector3(_cx, _cy, 0);
    }
}
