/*
 * Adds a red blink to the lock row. When the controller raises onStartAnimationCallback, the lock
 * icon fades out twice in red, and is then rebuilt to match the lock's current value. All other
 * work is forwarded to the controller, and this component only runs the coroutine.
 */
using UnityEngine;
using System.Collections;

using syvelin.Unity.Gui;

[System.Serializable]
public class syvelinGui3dEveRowLockPro : MonoBehaviour
{
    //============================================FIELDS============================================
    private syvelinGui3dEveRowLockProController _controller = new syvelinGui3dEveRowLockProController();
    //============================================PROPERTIES============================================
    public syvelinIGui3dEveRowLockProController syvelinController
    {
        get { return _controller; }
    }

    //============================================NATIVE METHODS============================================
    void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
        //
        _controller.onStartAnimationCallback += (syvelinIGui3dEveRowLockProController sender) =>
        {
            // StartCoroutine cannot run on an inactive behaviour, so the blink is skipped then.
            // The coroutine is started by its name, so renaming co_BlinkError breaks the blink
            // without a compile error.
            if(this.isActiveAndEnabled)
                StartCoroutine("co_BlinkError");
        };
    }

    void OnDestroy()
    {
        _controller.onDestroy();
    }

    /// <summary>
    /// Every wait of at least 0.01 s lowers the red alpha by 10. Once the mesh alpha reads below
    /// 0.1, the alpha is reset to 255 and the pass count goes up. Example: from 255 the alpha
    /// reaches 25 after 23 steps, and the loop stops when the third reset happens, so two fades are
    /// shown.
    /// </summary>
    IEnumerator co_BlinkError()
    {
        Color32 cl = Color.red, colorTmp = _controller.lockButton.item.mesh.color;

        for (int i = 0; i < 2; )
        {
            if (_controller.lockButton.item.mesh.color.a < 0.1f)
            {
                i++;
                cl.a = 255;
            }
            _controller.lockButton.item.mesh.color = new Color32(cl.r, cl.g, cl.b, cl.a -= 10);

            yield return new WaitForSeconds(0.01f);
        }

        // The loop leaves the icon red, so it is rebuilt: the selected atlas with the selection
        // colour when GetValue is true, otherwise the plain atlas in white.
        if (_controller.GetValue())
        {
            _controller.lockButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
            Vector4 transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("lock");
            _controller.lockButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
            _controller.lockButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
            _controller.lockButton.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
        }
        else
        {
            _controller.lockButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
            Vector4 transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("lock");
            _controller.lockButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
            _controller.lockButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
            _controller.lockButton.item.mesh.color = Color.white;
        }

    }

}
