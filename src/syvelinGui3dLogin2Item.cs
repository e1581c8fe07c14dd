/*
 * Unity component for one login row. Awake hands the component to a controller created with it,
 * and OnDestroy forwards teardown. Two coroutines slide the row's slide item sideways over
 * fadeTime to reveal or cover its edit item, firing the controller's edit-mode start and end
 * callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class syvelinGui3dLogin2Item : MonoBehaviour, syvelinIGui3dLogin2Item
{
    private syvelinGui3dLogin2ItemController _controller = new syvelinGui3dLogin2ItemController();

    public syvelinIGui3dLogin2ItemController syvelinController
    {
        get { return _controller; }
    }

    private void Awake()
    {
        // Turns off Unity's OnGUI layout pass for this component.
        this.useGUILayout = false;

        this._controller.onAwake(this);
    }

    public void OnDestroy()
    {
        this._controller.onDestroy();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Coroutines

    /// <summary>
    /// Fires the start-edit callback first, then slides left by the edit item's width. With a width
    /// of 0.8 the row ends at x -0.8. Each frame lerps from the current position by an eased
    /// fraction, so the steps compound, and the final assignment snaps exactly to the target.
    /// </summary>
    private IEnumerator co_open()
    {
        this._controller.onStartEditModeCallback();

        Vector3 vPosition = this._controller.slideItem.item.transform.localPosition;
        float fEnd = -this._controller.editItem.item.size.x;
        float fTime = 0f;
        while (fTime < syvelinGui3dSystem.fadeTime)
        {
            fTime += Time.deltaTime;
            float fDelta = fTime / syvelinGui3dSystem.fadeTime;
            vPosition.x = Mathf.Lerp(vPosition.x, fEnd, syvelinAnimatorEase.OutExpo(0f, 1f, fDelta));
            this._controller.slideItem.item.transform.localPosition = vPosition;

            yield return null;
        }

        vPosition.x = fEnd;
        this._controller.slideItem.item.transform.localPosition = vPosition;

        yield return null;
    }

    /// <summary>
    /// Slides the row back to x 0 the same way. The end-edit callback fires only after the final
    /// snap.
    /// </summary>
    private IEnumerator co_close()
    {
        Vector3 vPosition = this._controller.slideItem.item.transform.localPosition;
        float fEnd = 0;
        float fTime = 0f;
        while (fTime < syvelinGui3dSystem.fadeTime)
        {
            fTime += Time.deltaTime;

            float fDelta = fTime / syvelinGui3dSystem.fadeTime;
            vPosition.x = Mathf.Lerp(vPosition.x, fEnd, syvelinAnimatorEase.OutExpo(0f, 1f, fDelta));
            this._controller.slideItem.item.transform.localPosition = vPosition;

            yield return null;
        }

        vPosition.x = 0f;
        this._controller.slideItem.item.transform.localPosition = vPosition;
        this._controller.onEndEditModeCallback();

        yield return null;
    }
    #endregion
}
