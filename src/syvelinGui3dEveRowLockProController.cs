/*
 * Builds a row on top of syvelinGui3dEveRowProController and adds one icon button, created in
 * onAwake and laid out again by update_presentation whenever the row's screen or size changes.
 * _lockState is written only by SetValue, which also swaps the lock icon and tint to match. A
 * click opens the touch keyboard, and on_password then either calls SetValue followed by
 * onValueChangeCallback or calls only onStartAnimationCallback. Layer and transparency changes on
 * the row are copied to the button.
 */
using UnityEngine;

//
//  Eve lock row: a lock button at the right of the row; a click asks for the password through the
//  keyboard, the right one (its MD5 hash is password) turns the lock over, a wrong one starts the blink
//
public class syvelinGui3dEveRowLockProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowLockProController
{
    private MonoBehaviour _behaviour;

    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    private syvelinIGui3dButtonProController _lockButton;

    private bool _lockState;
    private string _password = string.Empty;
    /// <summary>
    /// Depth of the button relative to the row, set to -0.001 in onAwake and passed to CreateButton
    /// and to every layout pass.
    /// </summary>
    private float _zHeight;

    private syvelinGui3dEveRowLockProEvent _onValueChangeCallback;
    private syvelinGui3dEveRowLockProEvent _onStartAnimationCallback;

    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }

    public syvelinIGui3dItem item { get { return _baseItem.item; } }

    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }

    public float zHeight { get { return _zHeight; } }

    public syvelinIGui3dButtonProController lockButton { get { return _lockButton; } }

    /// <summary>
    /// Compared as is with msUtility.CalculateMD5Hash of the entered text, so it must hold a value
    /// in the format that method returns, not the plain text.
    /// </summary>
    public string password { get { return _password; } set { _password = value; } }

    public bool isFeedbackBarVisible
    {
        get { return _baseItem.isFeedbackBarVisible; }
        set { _baseItem.isFeedbackBarVisible = value; }
    }

    public bool isArrowSubMenuVisible
    {
        get { return _baseItem.isArrowSubMenuVisible; }
        set { _baseItem.isArrowSubMenuVisible = value; }
    }

    public syvelinGui3dEveRowLockProEvent onValueChangeCallback
    {
        get { return _onValueChangeCallback; }
        set { _onValueChangeCallback = value; }
    }

    public syvelinGui3dEveRowLockProEvent onStartAnimationCallback
    {
        get { return _onStartAnimationCallback; }
        set { _onStartAnimationCallback = value; }
    }

    public void Update()
    {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        _baseItem.onAwake(behaviour);
        // These lambdas read _lockButton when they run, not when they are added, so the button
        // only has to exist by the time the row raises these events.
        _baseItem.item.onScreenChangedCallback += (w, h) => { update_presentation(); };
        _baseItem.item.onLayerChangedCallback += (oObj, previousLayer) => { _lockButton.item.layer = oObj.layer; };
        _baseItem.item.onSizeChangedCallback += (oObj, newSize, previousSize) => { update_presentation(); };
        _baseItem.item.onTransparencyCallback += (transparency) => { _lockButton.item.transparency = transparency; };

        _zHeight = -0.001f;
        _lockButton = syvelin.Unity.Gui.System.CreateButton(_baseItem.item, string.Empty, _zHeight);
        _lockButton.item.name = "_lockButton";
        _lockButton.onClickedCallback += (sender) =>
        {
            // Only opens the keyboard with on_password as its result callback; the lock state
            // changes later, inside that callback.
            syvelin.Unity.syvelinSystem.OpenTouchScreenKeyboard(on_password, string.Empty, "password", TouchScreenKeyboardType.Default, true);
        };
        // Sets _lockState to false and shows the normal lock icon in white before any click.
        SetValue(false);
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void on_password(syvelin.Unity.syvelinSystem.EKeybordAction eAction, string strText)
    {
        // Only a confirmed entry counts; any other keyboard action leaves the state and both
        // callbacks untouched.
        if (eAction != syvelin.Unity.syvelinSystem.EKeybordAction.Done && eAction != syvelin.Unity.syvelinSystem.EKeybordAction.DoneWithoutConfirm)
        {
            return;
        }
        // A mismatch keeps _lockState as it was and fires only the animation callback, never
        // onValueChangeCallback.
        if (msUtility.CalculateMD5Hash(strText) != _password)
        {
            if (_onStartAnimationCallback != null) _onStartAnimationCallback(this);
            return;
        }
        // The state is flipped before the callback, so a handler calling GetValue sees the new
        // value.
        SetValue(!_lockState);
        if (_onValueChangeCallback != null) _onValueChangeCallback(this);
    }

    private void update_presentation()
    {
        Vector3 controllersize = _baseItem.item.size;
        // The button is a square of half CalculateHeightRow(0), placed one and a half widths in
        // from the row's right edge. For example, with that height at 0.2, a row width of 2 and a
        // row height of 0.2, the size is 0.1, x = 2 - 0.15 = 1.85 and y = -0.1 + 0.05 = -0.05.
        _lockButton.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _lockButton.item.transform.localPosition = new Vector3(controllersize.x - _lockButton.item.size.x * 1.5f, -controllersize.y / 2 + _lockButton.item.size.y / 2, _zHeight);
        _lockButton.Update();
    }

    public void SetValue(bool value)
    {
        _lockState = value;
        // Locked uses the selected atlas and eveSelectionColor, unlocked uses the normal atlas and
        // white; both are asked for the same "lock" entry.
        syvelinGui3dAtlas _icons = value ? syvelin.Unity.Gui.System.skin.eveIconsSelected : syvelin.Unity.Gui.System.skin.eveIcons;
        // The atlas entry packs size in x,y and offset in z,w, which the next lines split into
        // textureSize and textureOffset.
        Vector4 transformUV = _icons.Get("lock");
        _lockButton.item.mesh.texture = _icons.texture;
        _lockButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _lockButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _lockButton.item.mesh.color = value ? syvelin.Unity.Gui.System.skin.eveSelectionColor : Color.white;
    }

    public bool GetValue()
    {
        return _lockState;
    }
}
