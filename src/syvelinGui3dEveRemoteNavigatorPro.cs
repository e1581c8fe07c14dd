/*
 * MonoBehaviour host for the navigator controller. It wakes the controller and runs the coroutines
 * the controller cannot run itself: one repeats a direction command while the stick is held, and
 * one slides the stick back to rest after release.
 */
using UnityEngine;
using System.Collections;

public class syvelinGui3dEveRemoteNavigatorPro : MonoBehaviour {
	private syvelinGui3dEveRemoteNavigatorProController _controller=new syvelinGui3dEveRemoteNavigatorProController();
    
    private float  ms_init_pos_time = 0.15f;

    public syvelinIGui3dEveRemoteNavigatorProController syvelinController {
		get {
        	return _controller;
		}
	}

    void Awake() {
        useGUILayout = false;
        _controller.onAwake(this);

        // Release stops any repeating command before the return animation starts; string names are
        // used so StopCoroutine can find coroutines that were started by name.
        _controller.onEndDrag = delegate(syvelinIGui3dEveRemoteNavigatorProController sender){
            StopCoroutine("co_SendCommand");
            StartCoroutine("co_InitPose");
        };
        _controller.onCoroutineStart += delegate(syvelinIGui3dEveRemoteNavigatorProController sender, msNavigatorCommand command){
            StopCoroutine("co_SendCommand");
            StartCoroutine("co_SendCommand",command);
        };
    }

    void OnDestroy() {
        _controller.onDestroy();
    }

    /// <summary>
    /// Moves the stick from where it was released to its centered rest position over
    /// ms_init_pos_time seconds. Vector3.Lerp clamps t, so the last frame, where delta passes 1,
    /// lands exactly on the target. At 60 frames per second delta grows by about 0.11 per frame, so
    /// the return takes roughly nine frames.
    /// </summary>
    IEnumerator co_InitPose(){
        float time = 0;
        float delta = 0;
        Vector3 startPos = _controller.joystick.item.transform.localPosition;
        while (delta <= 1) {
            time += Time.deltaTime;
            delta = time / ms_init_pos_time;
            _controller.joystick.item.transform.localPosition = Vector3.Lerp(startPos, new Vector3((_controller.item.size.x - _controller.joystick.item.size.x)/2, -(_controller.item.size.y - _controller.joystick.item.size.y)/2, _controller.joystick.item.transform.localPosition.z), delta);
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Sends the command at once, then resends it every getCommandTime seconds until that time is
    /// zero or less. With the default -1 the command fires once, one wait passes, and the loop
    /// exits.
    /// </summary>
    IEnumerator co_SendCommand(msNavigatorCommand command){
        _controller.onCommandCallback(_controller,command);
        yield return new WaitForSeconds(_controller.getCommandTime(command));
        while(true){
			if(_controller.getCommandTime(command) > 0){
            	_controller.onCommandCallback(_controller,command);
            	yield return new WaitForSeconds(_controller.getCommandTime(command));
			} else {
				yield break;
			}
        }
    }
}
