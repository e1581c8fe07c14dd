using UnityEngine;

/// <summary>
/// tolerance of pixels
///   It detects whether the touch is in the range of tollerance of not
/// </summary>
public class syvelinPixelTolerance
{
    int _iToleranceExit = 0;
    float _toleranceExitTime = 0.0f;
    
    Vector2 _v2pixelToleranceInit = Vector2.zero;
    Vector2 _v2PixelToleranceRange = new Vector2(25.0f, 25.0f);
        
    /// <summary>
    /// border value for exiting
    /// </summary>
    public int toleranceExit
    {
        get
        {
            return _iToleranceExit;
        }
    }
    
    /// <summary>
    /// Time to exit the tollerance exit
    /// </summary>
    public float toleranceExitTime
    {
        get
        {
            return _toleranceExitTime;
        }
    }
    
    /// <summary>
    /// Size of the Rectangle of pixels. if the point is out of it, it means tollerance exited 
    /// </summary>
    public Vector2 pixelToleranceRange
    {
        get
        {
            return _v2PixelToleranceRange;
        }
        set
        {
            _v2PixelToleranceRange = value;
        }
    }

    /// <summary>
    /// initialization
    /// </summary>
    /// <param name='vInitPosition'>
    /// A <see cref="Vector2"/>
    /// </param>
    public void Init(Vector2 vInitPosition)
    {
        _iToleranceExit = 0;
        _toleranceExitTime = Time.time;
        _v2pixelToleranceInit = vInitPosition;
        _v2PixelToleranceRange = syvelinGui3dSystem.pixelTollerance;
    }

    /// <summary>
    /// updation by position
    /// </summary>
    /// <param name='pos'>
    /// position
    /// </param>
    public void Update(Vector2 pos)
    {
        if(_iToleranceExit == 0)
        {
            Vector2 distance = pos - _v2pixelToleranceInit;
            if(distance.x < 0.0f)
                distance.x *= -1.0f;
            if(distance.y < 0.0f)
                distance.y *= -1.0f;
            if(distance.x >= _v2PixelToleranceRange.x)
                _iToleranceExit |= 1;
            if(distance.y >= _v2PixelToleranceRange.y)
                _iToleranceExit |= 2;
            if(_iToleranceExit != 0)
                _toleranceExitTime = Time.time - _toleranceExitTime;
                
        }
    }
}
