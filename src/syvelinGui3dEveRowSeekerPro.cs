/**
  * Use this component as a custom component for the Prefab syvelinGui3d EveRow Seeker. 
  * 
  * When creating the object use the functions syvelinGui3dEveRowSeekerProController.onAwake and onDestroy on the 
  * unity script functions Awake and OnDestroy to correctly initialize the component.
 */
using UnityEngine;
using System.Collections;

public class syvelinGui3dEveRowSeekerPro : MonoBehaviour 
{
	private syvelinGui3dEveRowSeekerProController _controller = new syvelinGui3dEveRowSeekerProController();
	public syvelinIGui3dEveRowSeekerProController syvelinController
	{
		get
		{
			return(_controller);
		}
	}
    void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
        _controller.onStartAnimationCallback += this.coManage;
    }
    void OnDestroy()
    {
        _controller.onDestroy();
    }

	private void coManage(syvelinIGui3dEveRowSeekerProController sender, SeekerValue value)
	{
		if (value == SeekerValue.nextPlay)
		{
			StopCoroutine("co_BlinkNext");
			// Restarting a blink first forces the button fully opaque; a stop leaves it at alpha
			// 255, so a stopped button is never left half faded.
			Color32 cl = (Color32)_controller.buttonNext.item.mesh.color;
			_controller.buttonNext.item.mesh.color = new Color32(cl.r, cl.g, cl.b, 255);
			// Coroutines are started and stopped by name, so StopCoroutine above ends the earlier
			// blink and only one blink per button runs.
			StartCoroutine("co_BlinkNext");
		}
		else if (value == SeekerValue.nextStop)
		{
			StopCoroutine("co_BlinkNext");
			Color32 cl = (Color32)_controller.buttonNext.item.mesh.color;
			_controller.buttonNext.item.mesh.color = new Color32(cl.r, cl.g, cl.b, 255);
		}
		else
			if (value == SeekerValue.prevPlay)
			{
				StopCoroutine("co_BlinkPrev");
				Color32 cl = (Color32)_controller.buttonPrev.item.mesh.color;
				_controller.buttonPrev.item.mesh.color = new Color32(cl.r, cl.g, cl.b, 255);
				StartCoroutine("co_BlinkPrev");
			}
			else if (value == SeekerValue.prevStop)
			{
				StopCoroutine("co_BlinkPrev");
				Color32 cl = (Color32)_controller.buttonPrev.item.mesh.color;
				_controller.buttonPrev.item.mesh.color = new Color32(cl.r, cl.g, cl.b, 255);
			}

	}

	/// <summary>
	/// Lowers the next button's alpha by 10 every 0.04 seconds until stopped by name. cl is read
	/// once, and cl.a -= 10 both stores and passes the running alpha, so the colour channels stay
	/// those seen at start.
	/// </summary>
	IEnumerator co_BlinkNext()
	{
		Color32 cl = (Color32)_controller.buttonNext.item.mesh.color;
		while (true)
		{
			if (_controller.buttonNext.item.mesh.color.a == 0)
			{
				cl.a = 255;
			}
			_controller.buttonNext.item.mesh.color = new Color32(cl.r, cl.g, cl.b, cl.a -= 10);
			yield return new WaitForSeconds(0.04f);
		}
	}
	/// <summary>
	/// Same fade as co_BlinkNext, applied to the previous button.
	/// </summary>
	IEnumerator co_BlinkPrev()
	{
		Color32 cl = (Color32)_controller.buttonPrev.item.mesh.color;
		while (true)
		{
			if (_controller.buttonPrev.item.mesh.color.a == 0)
			{
				cl.a = 255;
			}
			_controller.buttonPrev.item.mesh.color = new Color32(cl.r, cl.g, cl.b, cl.a -= 10);
			yield return new WaitForSeconds(0.04f);
		}
	}

	/// <summary>
	/// Coroutines do not survive deactivation of this GameObject, so on enable each blink is
	/// rebuilt from the controller's stored values.
	/// </summary>
	void OnEnable()
	{
		bool nextPlay=false;
		bool prevPlay=false;
		SeekerValue[] val;
		// Index 0 holds the previous button's value and index 1 the next button's, as GetValue
		// builds the array.
		val = _controller.GetValue();
		if (val[0] == SeekerValue.prevPlay)
		{
			prevPlay = true;
		}
		if (val[1] == SeekerValue.nextPlay)
		{
			nextPlay = true;
		}
		// A blink restarts only when its button object is active and its stored value is play;
		// otherwise any running blink is stopped.
		if ((_controller.buttonNext.item.gameObject.activeInHierarchy) && (nextPlay != false))

		{
			StopCoroutine("co_BlinkNext");
			StartCoroutine("co_BlinkNext");
		}
		else
		{
			StopCoroutine("co_BlinkNext");
		}

		if ((_controller.buttonPrev.item.gameObject.activeInHierarchy) && (prevPlay != false))
		{
			StopCoroutine("co_BlinkPrev");
			StartCoroutine("co_BlinkPrev");
		}
		else
		{
			StopCoroutine("co_BlinkPrev");
		}

	}
}
