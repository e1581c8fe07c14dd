/*
 * Keeps screen and input state for the app in static fields on one MonoBehaviour instance, which
 * Awake registers as the singleton. Each Update compares the screen size and orientation with the
 * last seen values and invokes the screen-changed callback on any difference. It then polls the
 * open text-entry session. A session begins with OpenTouchScreenKeyboard, which stores one
 * callback. On touch devices that call opens the native keyboard and pans the camera toward the
 * current text cursor object; on desktop, Update builds the text from key presses. The session
 * ends through Update or CloseTouchScreenKeyboard, which clear the callback and, on touch, pan the
 * camera back.
 */
using ArabicSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace syvelin.Unity
{
    public class syvelinSystem : MonoBehaviour
    {
        /// <summary>
        /// Invoked from Update on any frame where the screen width, height or orientation differs
        /// from the previous frame.
        /// </summary>
        public delegate void PtrOnScreenChanged();
        /// <summary>
        /// Receives each text-entry event with the text at that moment. Done and Cancel end the
        /// session, while Active reports edits as it continues.
        /// </summary>
        public delegate void PtrOnTouchScreenKeyboard(EKeybordAction eAction, string strText);


 
        /// <summary>
        /// Update and CloseTouchScreenKeyboard report Active, Done and Cancel to the keyboard
        /// callback.
        /// </summary>
        public enum EKeybordAction
        {
            Init,
            Done,
            Cancel,
            Active,
            DoneWithoutConfirm
        }

        private static PtrOnScreenChanged _onScreenChangedCallback = null;
        /// <summary>
        /// Non-null only while a text-entry session is open. Update polls input only while it is
        /// set, and each ending path clears it, so a session reports Done or Cancel once.
        /// </summary>
        private static PtrOnTouchScreenKeyboard _onTouchScreenKeyboardCallback = null;

        public static PtrOnScreenChanged onScreenChangedCallback { get { return _onScreenChangedCallback; } set { _onScreenChangedCallback = value; } }

        /// <summary>
        /// Assigned in Awake. The keyboard methods start coroutines on it, so on touch it must
        /// exist before OpenTouchScreenKeyboard or CloseTouchScreenKeyboard is called.
        /// </summary>
        private static syvelinSystem _this = null;
        private static bool _isScreenChanged;

        private static bool _isTouch;
        /// <summary>
        /// These start at zero, so the first Update with a non-zero screen size reports a change.
        /// </summary>
        private static float _lastH = 0;
        private static float _lastW = 0;
        private static ScreenOrientation _screenOrientation;

        private static bool _forceDesktopInput;


        public static syvelinSystem singleton { get { return _this; } }

        public static DeviceOrientation orientation { get { return Input.deviceOrientation; } }

        public static DeviceType type { get { return SystemInfo.deviceType; } }

        public static bool isTouch { get { return _isTouch; } }

        public static int height { get { return Screen.height; } }

        public static int width { get { return Screen.width; } }

        public static ScreenOrientation screenOrientation { get { return _screenOrientation; } }

        /// <summary>
        /// Uses float division, so a zero height yields infinity or NaN instead of throwing.
        /// </summary>
        public static float aspect { get { return (float)Screen.width / (float)Screen.height; } }

        private static int _frameRate = 60;

        /// <summary>
        /// Setting this applies the rate at once; OnApplicationFocus also reapplies it when focus
        /// returns.
        /// </summary>
        public static int frameRate { get { return _frameRate; } set { _frameRate = value; Application.targetFrameRate = _frameRate; } }

        public static float dpi { get { return Screen.dpi; } }

        /// <summary>
        /// Setting true clears touch mode at once. Setting false leaves it off until Awake runs
        /// again, since only Awake turns it on.
        /// </summary>
        public static bool forceDesktopInput { get { return _forceDesktopInput; } set { _forceDesktopInput = value; if (_forceDesktopInput) { _isTouch = false; } } }

        private static TouchScreenKeyboard _keyboard;
        /// <summary>
        /// On desktop this is the text buffer. On touch it holds the last text reported as Active,
        /// so frames with unchanged text send nothing.
        /// </summary>
        private static String _strKeyboardInput = String.Empty;

        /// <summary>
        /// Replaces any previous callback without notifying it. On touch, the native keyboard opens
        /// with the given text and the camera starts panning toward the cursor object. On desktop,
        /// the text only seeds the buffer that Update edits.
        /// </summary>
        public static void OpenTouchScreenKeyboard(PtrOnTouchScreenKeyboard callback, String strText, String strTextPlaceholder = "", TouchScreenKeyboardType eType = TouchScreenKeyboardType.Default, bool bSecure = false, bool bAlert = false, bool bMultiLine = false, bool bAutocorrection = true)
        {
            _onTouchScreenKeyboardCallback = callback;
            if (isTouch)
            {
                _keyboard = TouchScreenKeyboard.Open(strText, eType, bAutocorrection, bMultiLine, bSecure, bAlert, strTextPlaceholder);
                // Stopping the reset pan first keeps the two camera coroutines from moving the
                // camera against each other.
                singleton.StopCoroutine("co_reset_camera");
                singleton.StartCoroutine("co_align_camera");
            }
            else
            {
                _strKeyboardInput = strText;
            }
        }

        public static void CloseTouchScreenKeyboard(bool bLostFocus = false)
        {
            // Reports Cancel with the buffered text only when a session is still open, so closing
            // after Update has already ended it sends nothing.
            if (_onTouchScreenKeyboardCallback != null)
            {
                _onTouchScreenKeyboardCallback(EKeybordAction.Cancel, _strKeyboardInput);
                _onTouchScreenKeyboardCallback = null;
                _strKeyboardInput = String.Empty;
            }

            if(bLostFocus)
            {
                // Hides the native keyboard only when asked; otherwise only the reference is
                // dropped.
                if (_keyboard != null) _keyboard.active = false;
            }
    

            _keyboard = null;

            // The camera pans back on touch even when no session was open.
            if (isTouch)
            {
                singleton.StopCoroutine("co_align_camera");
                singleton.StartCoroutine("co_reset_camera");
            }

        }



        /// <summary>
        /// While unfocused, the rate drops to a quarter with a floor of 15. For example, 60 gives
        /// 15, and 30 gives 7, which is raised to 15. Regaining focus restores the full rate.
        /// </summary>
        void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                Application.targetFrameRate = _frameRate;
            }
            else
            {
                int frameRate = _frameRate / 4;
                if (frameRate < 15) frameRate = 15;
                Application.targetFrameRate = frameRate;
            }
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
            }
        }
 
        void OnApplicationQuit()
        {
        }


        /// <summary>
        /// Touch input is the default; only the desktop-forcing flag turns it off here.
        /// </summary>
        void Awake()
        {
            useGUILayout = false;
            _this = this;
            _isTouch = true;
            if (_forceDesktopInput)
            {
                _isTouch = false;
            }
        }

 
        void Start()
        {
        }

        void Update()
        {
            // Cleared every frame, so the flag means a change since the previous frame only.
            _isScreenChanged = false;

            // A change in either dimension records both, so later checks compare against the
            // current size.
            if (_lastW != Screen.width)
            {
                _lastW = Screen.width;
                _lastH = Screen.height;

                _isScreenChanged = true;
            }
            if (_lastH != Screen.height)
            {
                _lastH = Screen.height;
                _lastW = Screen.width;

                _isScreenChanged = true;
            }

            if (_screenOrientation != Screen.orientation)
            {
                _screenOrientation = Screen.orientation;
                _isScreenChanged = true;
            }


            if (_isScreenChanged && _onScreenChangedCallback != null)
            {
                _onScreenChangedCallback();
            }

            // Keyboard polling runs only while a session is open.
            if (_onTouchScreenKeyboardCallback != null)
            {
                if (isTouch)
                {
                    // The native keyboard is checked in order: cancelled, done, still active, or
                    // otherwise closed. Each ending branch reports once, clears the session and
                    // pans the camera back.
                    if (_keyboard.wasCanceled)
                    {
                        _onTouchScreenKeyboardCallback(EKeybordAction.Cancel, _keyboard.text);
                        _onTouchScreenKeyboardCallback = null;
                        _strKeyboardInput = String.Empty;
                        if (isTouch)
                        {
                            singleton.StopCoroutine("co_align_camera");
                            singleton.StartCoroutine("co_reset_camera");
                        }

                        _keyboard = null;
                    }
                    else if (_keyboard.done)
                    {
                        _onTouchScreenKeyboardCallback(EKeybordAction.Done, _keyboard.text);
                        _onTouchScreenKeyboardCallback = null;
                        _strKeyboardInput = String.Empty;
                        if (isTouch)
                        {
                            singleton.StopCoroutine("co_align_camera");
                            singleton.StartCoroutine("co_reset_camera");
                        }

                        _keyboard = null;
                    }
                    else if (_keyboard.active)
                    {
                        // Active is sent only when the text differs from what was last reported.
                        if (_strKeyboardInput != _keyboard.text)
                        {
                            _onTouchScreenKeyboardCallback(EKeybordAction.Active, _keyboard.text);
                        }
                        _strKeyboardInput = _keyboard.text;
                    }
                    else
                    {
                        // The keyboard is neither cancelled, done nor active, so it was closed
                        // another way and the session ends as Cancel.
                        _onTouchScreenKeyboardCallback(EKeybordAction.Cancel, _keyboard.text);
                        _onTouchScreenKeyboardCallback = null;
                        _strKeyboardInput = String.Empty;
                        if (isTouch)
                        {
                            singleton.StopCoroutine("co_align_camera");
                            singleton.StartCoroutine("co_reset_camera");
                        }
                        _keyboard = null;
                    }
                }
                else
                {
                    // On desktop, Escape cancels, and Return or keypad Enter completes with the
                    // buffered text. GetKey stays true while a key is held, but the callback is
                    // cleared in the same frame, so only one end event is sent.
                    if (Input.GetKey(KeyCode.Escape))
                    {
                        _onTouchScreenKeyboardCallback(EKeybordAction.Cancel, _strKeyboardInput);
                        _onTouchScreenKeyboardCallback = null;
                        _strKeyboardInput = String.Empty;
                    }
                    else if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
                    {
                        _onTouchScreenKeyboardCallback(EKeybordAction.Done, _strKeyboardInput);
                        _onTouchScreenKeyboardCallback = null;
                        _strKeyboardInput = String.Empty;
                    }
                    else if (Input.inputString != String.Empty)
                    {
                        // Frames with typed characters edit the buffer, except while an arrow key
                        // or Tab is held, which drops that frame's input.
                        if (
                            Input.GetKey(KeyCode.UpArrow) ||
                            Input.GetKey(KeyCode.DownArrow) ||
                            Input.GetKey(KeyCode.RightArrow) ||
                            Input.GetKey(KeyCode.LeftArrow) ||
                            Input.GetKey(KeyCode.Tab)
                            )
                        {
                        }
                        else
                            if (Input.GetKey(KeyCode.Delete) || Input.GetKey(KeyCode.Backspace))
                            {
                            // Delete and Backspace both remove the last character; on an empty
                            // buffer nothing is reported.
                            if (_strKeyboardInput.Length > 0)
                            {
                                _strKeyboardInput = _strKeyboardInput.Substring(0, _strKeyboardInput.Length - 1);
                                _onTouchScreenKeyboardCallback(EKeybordAction.Active, _strKeyboardInput);
                            }
                        }
                            else
                            {
                                // Other input is appended as typed. For example, buffer "ab" plus
                                // "c" sends Active with "abc".
                                _strKeyboardInput += Input.inputString;
                                _onTouchScreenKeyboardCallback(EKeybordAction.Active, _strKeyboardInput);
                            }
                    }

                }

            }

        }


        /// <summary>
        /// Pans the main camera vertically over about one second toward the text object under the
        /// cursor, keeping x and z. The target sets the camera's y to the object's top bound minus
        /// 0.8 of the camera's world view maximum y. For example, a top of 5 and a view maximum of
        /// 10 give -3.
        /// </summary>
        IEnumerator co_align_camera()
        {
            Vector3 posCamera = syvelin.Unity.Gui.System.mainCamera.camera.transform.position;
            Vector3 posObject = syvelinGui3dTextController.currentCursorTextObject.item.transform.position;
            Bounds bndObject = syvelinGui3dTextController.currentCursorTextObject.item.bounds;

            posCamera.y = bndObject.max.y - syvelin.Unity.Gui.System.mainCamera.worldViewMax.y * 0.8f;


            Vector3 start = syvelin.Unity.Gui.System.mainCamera.camera.transform.position;
            Vector3 end = posCamera;
            float duration = 1.0f;


            float delta = 0.0f;
            // delta rises by deltaTime/duration each frame, so at 60 fps the pan takes about 60
            // frames. The last step can pass 1, and Vector3.Lerp clamps its factor to 0..1.
            while (delta <= 1.0)
            {
                delta += Time.deltaTime / duration;
                syvelin.Unity.Gui.System.mainCamera.camera.transform.position = Vector3.Lerp(start, end, syvelinAnimatorEase.OutExpo(0f, 1f, delta));
                yield return null;
            }

        }

        /// <summary>
        /// Pans the main camera back to x 0 and y 0 over about one second with the same easing,
        /// keeping its z.
        /// </summary>
        IEnumerator co_reset_camera()
        {
            Vector3 pos = syvelin.Unity.Gui.System.mainCamera.camera.transform.position;
            pos.x = 0;
            pos.y = 0;

            Vector3 start = syvelin.Unity.Gui.System.mainCamera.camera.transform.position;
            Vector3 end = pos;
            float duration = 1.0f;

            float delta = 0.0f;
            while (delta <= 1.0)
            {
                delta += Time.deltaTime / duration;
                syvelin.Unity.Gui.System.mainCamera.camera.transform.position = Vector3.Lerp(start, end, syvelinAnimatorEase.OutExpo(0f, 1f, delta));
                yield return null;
            }

        }


    }

}
