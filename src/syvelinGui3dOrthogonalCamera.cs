/*
 * Awake finds or adds a Camera, makes it orthographic and puts it at z = -10, which keeps z = 0
 * inside its 0.1 to 100 clip range. The view properties pass ViewportToWorldPoint a depth of minus
 * the camera's z, which lands on that plane, and pixelSize divides the view by Screen.width and
 * Screen.height.
 */
using UnityEngine;

//
//  Orthogonal camera of the 3d gui: the world view seen by the camera at the gui plane (z = 0)
//
public class syvelinGui3dOrthogonalCamera : MonoBehaviour, syvelinIGui3dOrthogonalCameraProController
{
	private Camera								m_camera;
	private syvelinIGui3dButtonProController	m_background;

	public Camera syvelinCamera { get { return m_camera; } }

	public new Camera camera { get { return m_camera; } }

	public syvelinIGui3dButtonProController background { get { return m_background; } set { m_background = value; } }

	public Vector3 worldViewMin { get { return m_camera.ViewportToWorldPoint(new Vector3(0f, 0f, -m_camera.transform.position.z)); } }

	public Vector3 worldViewMax { get { return m_camera.ViewportToWorldPoint(new Vector3(1f, 1f, -m_camera.transform.position.z)); } }

	public Vector3 worldViewDelta { get { return worldViewMax - worldViewMin; } }

	public Vector2 pixelSize { get { Vector3 _delta = worldViewDelta; return new Vector2(_delta.x / Screen.width, _delta.y / Screen.height); } }

	void Awake()
	{
		m_camera = gameObject.GetComponent<Camera>();
		if (m_camera == null)
		{
			m_camera = gameObject.AddComponent<Camera>();
		}
		m_camera.orthographic = true;
		// A size of 1 makes the view 2 units high, so with 1080 screen rows pixelSize.y is about
		// 0.00185.
		m_camera.orthographicSize = 1f;
		m_camera.nearClipPlane = 0.1f;
		m_camera.farClipPlane = 100f;
		m_camera.transform.position = new Vector3(0f, 0f, -10f);
	}
}
