using System.Collections;
using UnityEngine;

//
//  Loader: a wheel that turns at speed degrees a second with a message under it;
//  once the time set by SetTimeout has passed it calls onTimeoutCallback
//
public class syvelinGui3dLoaderProController : syvelinIGui3dLoaderProController
{
	private MonoBehaviour							m_behaviour;
	private syvelinGui3dItem						m_item;
	private syvelinGui3dMeshText					m_text;
	private syvelinGui3dMesh						m_wheel;
	private float									m_zHeight = -0.001f;
	private float									m_speed = 180f;
	private Coroutine								m_timeout;

	private syvelinGui3dLoaderProControllerEvent	m_onTimeoutCallback;

	/// <summary>The 3d item of the loader</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the message</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the wheel and of the message</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>Colour of the wheel</summary>
	public Color color { get { return m_wheel.color; } set { m_wheel.color = value; } }
	/// <summary>Message under the wheel</summary>
	public string message { get { return m_text.text; } set { m_text.text = value; } }
	/// <summary>Degrees a second that the wheel turns</summary>
	public float speed { get { return m_speed; } set { m_speed = value; } }

	public syvelinGui3dLoaderProControllerEvent onTimeoutCallback { get { return m_onTimeoutCallback; } set { m_onTimeoutCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		m_behaviour = behaviour;
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.isEmpty = true;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_wheel.gameObject.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_wheel.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.anchor = TextAnchor.LowerCenter;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_wheel = new syvelinGui3dMesh();
		m_wheel.Init(new GameObject("wheel"));
		m_wheel.texture = syvelin.Unity.Gui.System.skin.loaderTexture;
		m_wheel.color = syvelin.Unity.Gui.System.skin.textColor;
		m_wheel.gameObject.transform.parent = _gameObject.transform;
		m_wheel.gameObject.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_wheel.gameObject.layer = _gameObject.layer;

		m_behaviour.StartCoroutine(co_turn());
	}

	public void onDestroy()
	{
		m_text.Term();
		m_wheel.Term();
		m_item.Term();
	}

	/// <summary>Calls onTimeoutCallback once after seconds, in place of a time set before</summary>
	public void SetTimeout(float seconds)
	{
		if (m_timeout != null)
		{
			m_behaviour.StopCoroutine(m_timeout);
		}
		m_timeout = m_behaviour.StartCoroutine(co_timeout(seconds));
	}

	public void Update()
	{
		float _side = Mathf.Min(m_item.size.x, m_item.size.y);
		m_wheel.size = new Vector3(_side, _side, 0f);
		m_wheel.gameObject.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(0f, 0f, m_zHeight), m_item.size, m_wheel.size);
		m_wheel.Update();
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
	}

	private IEnumerator co_turn()
	{
		while (true)
		{
			m_wheel.gameObject.transform.Rotate(0f, 0f, -m_speed * Time.deltaTime);
			yield return null;
		}
	}

	private IEnumerator co_timeout(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		m_timeout = null;
		if (m_onTimeoutCallback != null) m_onTimeoutCallback(this);
	}
}
