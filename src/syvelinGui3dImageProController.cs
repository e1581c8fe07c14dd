using UnityEngine;

//
//  Image: a texture over a background, as big as the item times imageScale,
//  keeping the texture's proportions when letterBox
//
public class syvelinGui3dImageProController : syvelinIGui3dImageProController
{
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	private syvelinGui3dMesh				m_image;
	private float							m_zHeight = -0.001f;
	private bool							m_letterBox;
	private Vector3							m_imageScale = Vector3.one;

	/// <summary>The 3d item of the image; its mesh is the background</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text over the image</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the image over the background</summary>
	public float zHeight { get { return m_zHeight * 2f; } }

	/// <summary>The image keeps the proportions of its texture inside its area</summary>
	public bool letterBox { get { return m_letterBox; } set { m_letterBox = value; } }
	/// <summary>Colour of the background</summary>
	public Color backgroundColor { get { return m_item.mesh.color; } set { m_item.mesh.color = value; } }
	/// <summary>Colour the texture is tinted with</summary>
	public Color imageColor { get { return m_image.color; } set { m_image.color = value; } }
	/// <summary>Part of the item that the image takes</summary>
	public Vector3 imageScale { get { return m_imageScale; } set { m_imageScale = value; } }
	/// <summary>The texture shown</summary>
	public Texture2D image { get { return m_image.texture; } set { m_image.texture = value; Update(); } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_image.gameObject.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_image.transparency = transparency; };

		m_image = new syvelinGui3dMesh();
		m_image.Init(new GameObject("image"));
		m_image.gameObject.transform.parent = _gameObject.transform;
		m_image.gameObject.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_image.gameObject.layer = _gameObject.layer;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight * 2f);
		m_text.gameObject.layer = _gameObject.layer;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_image.Term();
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = Vector3.Scale(m_item.size, m_imageScale);
		Texture2D _texture = m_image.texture;
		if (m_letterBox && _texture != null)
		{
			float _aspect = (float)_texture.width / _texture.height;
			if (_size.x / _size.y > _aspect)
			{
				_size.x = _size.y * _aspect;
			}
			else
			{
				_size.y = _size.x / _aspect;
			}
		}
		m_image.size = _size;
		m_image.gameObject.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(0f, 0f, m_zHeight), m_item.size, _size);
		m_image.Update();
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
	}
}
