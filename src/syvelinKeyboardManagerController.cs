/*
 * Connects a single text-editing controller to keyboard input, writes typed text into its
 * textValue and reports completion or cancellation through callbacks. OpenKeyboard attaches a
 * controller, first sending Done to any different one already attached. On touch systems it opens
 * or reuses a TouchScreenKeyboard configured by the option properties. onUpdate, driven each frame
 * by syvelinKeyboardManager, copies text from the on-screen keyboard on touch systems, edits the
 * text directly from Input keys otherwise, and then calls the controller's Update. CloseKeyboard
 * sends Done and detaches both the keyboard and the controller.
 */
using UnityEngine;

/// <summary>
/// SYVELIN keyboard manager controller (CORE)
///   It will manages keyboard event synchronously. 
/// </summary>
public class syvelinKeyboardManagerController : syvelinIKeyboardManagerController
{
    MonoBehaviour _behaviour = null;
    TouchScreenKeyboard _keyboard = null;
    /// <summary>
    /// These options are read only when a keyboard is opened; changing them later does not affect a
    /// keyboard that is already open.
    /// </summary>
    TouchScreenKeyboardType _eType = TouchScreenKeyboardType.Default;
    bool _secure = false;
    bool _alert = false;
    bool _multiLine = false;
    bool _autocorrection = false;

    /// <summary>
    /// The controller currently receiving text; while it is null onUpdate does nothing.
    /// </summary>
    syvelinIGui3dTextProController _textController = null;
    
    public bool secure
    {
        set{ _secure = value;}
        get{ return _secure;}
    }
    
    public bool alert
    {
        set{ _alert = value;}
        get{ return _alert;}
    }

    public bool multiLine
    {
        set{ _multiLine = value;}
        get{ return _multiLine;}
    }

    public bool autocorrection
    {
        set{ _autocorrection = value;}
        get{ return _autocorrection;}
    }
    
    public TouchScreenKeyboardType eType
    {
        set { _eType = value;}
        get { return _eType; }
    }

    /// <summary>
    /// keyboard event
    /// </summary>
    public enum EKeybordAction
    {
        Init,
        Done,
        Cancel,
        Active,
        DoneWithoutConfirm
    };

    /// <summary>
    /// Manager-level callback fired from onUpdate for Cancel and Done, separate from each
    /// controller's own onKeyboardCallback, which OpenKeyboard and CloseKeyboard use.
    /// </summary>
    syvelinKeyboardManagerEvent _onKeyboardCallback;

    /// <summary>
    /// keyboard event callback
    /// </summary>
    public syvelinKeyboardManagerEvent onKeyboardCallback
    {
        get { return _onKeyboardCallback;}
        set { _onKeyboardCallback = value;}
    }
    
    /// <summary>
    /// open keyboard
    /// </summary>
    /// <param name="textController">controller for text</param>
    /// <param name="bForceReopen">delete the old one and create onew</param>
    public void OpenKeyboard(syvelinIGui3dTextProController textController, bool bForceReopen = false)
    {
        // Switching to another controller finishes the old one through its own callback before it
        // is replaced.
        if(_textController != null && (_textController != textController) &&
        _textController.onKeyboardCallback != null)
            _textController.onKeyboardCallback(this, syvelinKeyboardManagerController.EKeybordAction.Done, _textController);
            
        
        _textController = textController;
        
        // Without a touch system no native keyboard is opened; onUpdate reads physical keys into
        // the attached controller instead.
        if(syvelin.Unity.syvelinSystem.isTouch == false)
            return;
        
        if(_keyboard == null)
        {
            _keyboard = TouchScreenKeyboard.Open( _textController.textValue,
                                        _eType, 
                                        _autocorrection, 
                                        _multiLine, 
                                        _secure, 
                                        _alert, 
                                        _textController.placeholderValue);
        }
        else if(bForceReopen == true)
        {
            // CloseKeyboard runs after _textController already points at the new controller, so
            // that controller receives the Done and is then cleared, hence the reassignment on the
            // next line.
            CloseKeyboard(true);
            _textController = textController;
            _keyboard = TouchScreenKeyboard.Open( _textController.textValue,
                                                    _eType, 
                                                    _autocorrection, 
                                                    _multiLine, 
                                                    _secure, 
                                                    _alert, 
                                                    _textController.placeholderValue);
        }
        else 
            _keyboard.text = _textController.textValue;
    }
    
    /// <summary>
    /// close keyboard
    /// </summary>
    /// <param name="bLostFocus">deselect or not</param>
    public void CloseKeyboard(bool bLostFocus = false)
    {
        // Done goes to the controller's own callback, not to onKeyboardCallback.
        if(_textController != null && _textController.onKeyboardCallback != null)
            _textController.onKeyboardCallback(this, syvelinKeyboardManagerController.EKeybordAction.Done, _textController);
        
        // The native keyboard is hidden only when asked; otherwise the reference is dropped and
        // the keyboard itself is left as it is.
        if(bLostFocus == true && _keyboard != null)
            _keyboard.active = false;
            
        _keyboard = null;
        _textController = null;
    }
    
    /// <summary>
    /// for awake
    /// </summary>
    /// <param name="behaviour">instance of unity behaviour</param>
    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
    }
    
    /// <summary>
    /// for destroy
    /// </summary>
    public void onDestroy()
    {
    }
    
    /// <summary>
    /// for update frame by frame
    /// </summary>
    public void onUpdate()
    {
        if(_textController == null)
            return;
        
        if(syvelin.Unity.syvelinSystem.isTouch == true)
        {
            if(_keyboard == null)
            {
            }
            else if(_keyboard.wasCanceled == true)
            {
                // Cancel still copies the keyboard's text into the controller before the reference
                // is dropped.
                _textController.textValue = _keyboard.text;
                _keyboard = null;
                if(_onKeyboardCallback != null)
                    _onKeyboardCallback(this, EKeybordAction.Cancel, _textController);
            }
            else if(_keyboard.done == true)
            {
                _textController.textValue = _keyboard.text;
                _keyboard = null;
                if(_onKeyboardCallback != null)
                    _onKeyboardCallback(this, EKeybordAction.Done, _textController);
            }
            else if(_keyboard.active == true)
            {
                // While the keyboard is open, its text is mirrored into the controller every
                // frame.
                _textController.textValue = _keyboard.text;
            }
            else
            {
                // The keyboard became inactive without done or cancel: its text is kept and it is
                // dropped with no callback, while the controller stays attached.
                _textController.textValue = _keyboard.text;
                _keyboard = null;
            }
        }
        else
        {
            // GetKey is true on every frame the key is held, so Cancel or Done fires repeatedly
            // until the key is released.
            if(Input.GetKey(KeyCode.Escape))
            {
                if(_onKeyboardCallback != null)
                    _onKeyboardCallback(this, EKeybordAction.Cancel, _textController);
            }
            else if(Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
            {
                if(_onKeyboardCallback != null)
                    _onKeyboardCallback(this, EKeybordAction.Done, _textController);
            }
            else if(Input.inputString != string.Empty)
            {
                // Arrow and Tab presses are ignored when they arrive along with input characters.
                if(Input.GetKey(KeyCode.UpArrow)
                    || Input.GetKey(KeyCode.DownArrow)
                    || Input.GetKey(KeyCode.LeftArrow)
                    || Input.GetKey(KeyCode.RightArrow)
                    || Input.GetKey(KeyCode.Tab))
                {
                    
                }
                else if(Input.GetKey(KeyCode.Delete) || Input.GetKey(KeyCode.Backspace))
                {
                    if(_textController.textValue.Length > 0)
                    {
                        // Removes the last character; a one-character text gives len 0 and becomes
                        // empty.
                        int len =  (_textController.textValue.Length - 1);
                        if(len > 0)
                        {
                            _textController.textValue = _textController.textValue.Substring(0, len );
                        }
                        else
                        {
                            _textController.textValue = string.Empty;
                        }
                    }
                }
                else
                {
                    // Backspace characters at either end of the input are trimmed before the rest
                    // is appended.
                    string strChar = Input.inputString.Trim(new char[] { '\b' });
                    _textController.textValue += strChar;
                }
            }
        }
        
        // The cancel and done paths leave the controller attached, so it is still updated here.
        if(_textController != null)
            _textController.Update();
    }
}
