/*
 * Shows an MJPEG stream from url as the texture of a background child that fills the item. Start
 * opens a stream, and Stop releases it. The texture has to exist before frames can show, so
 * CreateResource is needed before frames appear and DestroyResource clears it. onUpdate takes the
 * next frame each call and loads it into the texture. The first frame after each Start hides the
 * loader, if there is one, and invokes onFirstFrameCallback. onDestroy stops the stream, drops the
 * texture and ends the item.
 */
using UnityEngine;

public delegate void syvelinVideoStreamOnStartCallback(syvelinIGui3dVideoStreamController oCtrl);
public delegate void syvelinVideoStreamOnFirstFrameCallback(syvelinIGui3dVideoStreamController oCtrl);

//
//  Video panel: plays the mjpeg stream at url into the texture of its image; each frame read
//  is loaded into the texture, the first one is handed to onFirstFrameCallback
//
public class syvelinGui3dVideoStreamController : syvelinIGui3dVideoStreamController
{
	private syvelinGui3dItem						m_item;
	private float									m_zHeight = -0.01f;
	private syvelinIGui3dBackgroundController		m_image;
	private syvelinIGui3dLoaderProController		m_loader;
	private string									m_url = string.Empty;
	private string									m_format = "mjpeg";
	private syvelin.Video.MjpegStream				m_stream;
	private Texture2D								m_texture;
	/// <summary>
	/// Reset by each Start, so the first-frame steps run again for every new stream.
	/// </summary>
	private bool									m_firstFrame;
	private syvelinVideoStreamOnStartCallback		m_onStart;
	private syvelinVideoStreamOnFirstFrameCallback	m_onFirstFrameCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_image.text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// Loader shown until the first frame, when one is given (the loader pro widget)
	/// </summary>
	public syvelinIGui3dLoaderProController loader { get { return m_loader; } }
	public syvelinIGui3dBackgroundController image { get { return m_image; } }
	public string url { get { return m_url; } set { m_url = value; } }
	public string format { get { return m_format; } set { m_format = value; } }
	public syvelinVideoStreamOnStartCallback onStart { get { return m_onStart; } set { m_onStart = value; } }
	public syvelinVideoStreamOnFirstFrameCallback onFirstFrameCallback { get { return m_onFirstFrameCallback; } set { m_onFirstFrameCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = Color.black;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_image.item.layer = oObject.layer; };

		m_image = syvelinGui3dSystem.Create3dBackground().syvelinController;
		// The image is display only; it is made non-interactive so it is not a target for input.
		m_image.item.isInteractive = false;
		// White so the frame texture shows in its own colours, over the black background of the
		// item.
		m_image.item.mesh.color = Color.white;
		m_image.item.transform.parent = oObj.transform;
		m_image.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
	}

	public void onDestroy()
	{
		Stop();
		DestroyResource();
		m_item.Term();
	}

	public void Update()
	{
		m_image.item.size = m_item.size;
		m_item.mesh.Update();
	}

	/// <summary>
	/// Loads the frame read last into the texture of the image
	/// </summary>
	public void onUpdate()
	{
		byte[] _frame = m_stream != null ? m_stream.DequeueFrame() : null;
		// Nothing changes when no frame is waiting, when CreateResource has not been called, or
		// when the bytes do not decode. In those cases the image keeps its last texture.
		if (_frame == null || m_texture == null || !m_texture.LoadImage(_frame))
		{
			return;
		}
		m_image.item.mesh.texture = m_texture;
		if (!m_firstFrame)
		{
			m_firstFrame = true;
			if (m_loader != null) m_loader.item.isActive = false;
			if (m_onFirstFrameCallback != null) m_onFirstFrameCallback(this);
		}
	}

	public void CreateResource()
	{
		// The 2 x 2 size is only a starting size; Texture2D.LoadImage replaces it with the size of
		// each decoded frame.
		m_texture = new Texture2D(2, 2);
	}

	public void DestroyResource()
	{
		m_image.item.mesh.texture = null;
		m_texture = null;
	}

	public void Start()
	{
		// Without a url, Start leaves the current state as it is.
		if (string.IsNullOrEmpty(m_url))
		{
			return;
		}
		m_firstFrame = false;
		m_stream = new syvelin.Video.MjpegStream();
		m_stream.source = m_url;
		m_stream.Start();
		// The loader, when set, stays shown from here until onUpdate loads the first frame.
		if (m_loader != null) m_loader.item.isActive = true;
		if (m_onStart != null) m_onStart(this);
	}

	public void Stop()
	{
		if (m_stream != null)
		{
			m_stream.Stop();
		}
		// With no stream left, onUpdate takes no more frames.
		m_stream = null;
	}
}
