/*
 * Shows one login in a shared panel: Show copies name, address, user, password and texture from
 * the given item's properties into four editable value fields and the image, activates the panel
 * and lays it out, and Hide writes the four values back as a new properties object for the same
 * item. m_currentItem carries the item from Show to Hide. A size change of the panel runs Update,
 * and a layer change passes the new layer to every child through on_layer.
 */
using UnityEngine;

//
//  Shared view of a login of the login2 list: its image and, row by row, a title and an editable value
//  for the name, the address, the user and the password; Show fills the values from a login,
//  Hide writes them back into its properties
//
public class syvelinGui3dLogin2ItemViewController : syvelinIGui3dLogin2ItemViewController
{
	private syvelinGui3dItem						m_item;
	private syvelinGui3dMeshText					m_text;
	private float									m_zHeight = -0.01f;
	private syvelinGui3dItem						m_image;
	/// <summary>
	/// Index i of m_titles pairs with index i of m_values (0 name, 1 address, 2 user, 3 password);
	/// the loops run on m_titles.Length, so both arrays must keep the same length.
	/// </summary>
	private syvelinGui3dMeshText[]					m_titles = new syvelinGui3dMeshText[4];
	private syvelinIGui3dTextController[]			m_values = new syvelinIGui3dTextController[4];
	/// <summary>
	/// Set by Show and cleared by Hide; Hide writes the values back only while it is not null.
	/// </summary>
	private syvelinIGui3dLogin2ItemController		m_currentItem;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// These four read and write the row labels, not the edited values; the *Value properties below
	/// hold what the user types.
	/// </summary>
	public string title { get { return m_titles[0].text; } set { m_titles[0].text = value; } }
	public string ipAddress { get { return m_titles[1].text; } set { m_titles[1].text = value; } }
	public string userName { get { return m_titles[2].text; } set { m_titles[2].text = value; } }
	public string password { get { return m_titles[3].text; } set { m_titles[3].text = value; } }
	public string titleValue { get { return m_values[0].text.text; } set { m_values[0].text.text = value; } }
	public string ipAddressValue { get { return m_values[1].text.text; } set { m_values[1].text.text = value; } }
	public string userNameValue { get { return m_values[2].text.text; } set { m_values[2].text.text = value; } }
	public string passwordValue { get { return m_values[3].text.text; } set { m_values[3].text.text = value; } }
	public Color color { get { return m_item.mesh.color; } set { m_item.mesh.color = value; } }
	public Color nameColor { get { return m_values[0].text.color; } set { m_values[0].text.color = value; } }
	public Texture2D image { get { return m_image.mesh.texture; } set { m_image.mesh.texture = value; } }
	public syvelinIGui3dLogin2ItemController currentItem { get { return m_currentItem; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColorWidget;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { on_layer(oObject.layer); };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "text";
		m_text.transform.parent = oObj.transform;

		GameObject _image = new GameObject("image");
		_image.transform.parent = oObj.transform;
		m_image = new syvelinGui3dItem();
		// No collider and no controller, and isInteractive is off, so the image only displays a
		// texture.
		m_image.Init(_image, null, null);
		m_image.isInteractive = false;

		string[] _titles = new string[] { "Name", "IP Address", "User", "Password" };
		for (int i = 0; i < m_titles.Length; i++)
		{
			m_titles[i] = new syvelinGui3dMeshText();
			m_titles[i].Init();
			m_titles[i].anchor = TextAnchor.MiddleLeft;
			m_titles[i].fontSize = syvelinGui3dSystem.fontSize;
			m_titles[i].color = syvelinGui3dSystem.fontColor;
			m_titles[i].transform.parent = oObj.transform;
			m_titles[i].text = _titles[i];

			m_values[i] = syvelinGui3dSystem.Create3dText().syvelinController;
			m_values[i].item.transform.parent = oObj.transform;
			m_values[i].text.fontSize = syvelinGui3dSystem.fontSize;
		}
		// Only the password row, index 3, gets the secure keyboard.
		m_values[3].keyboadSecure = true;
		// The layer callback fires only on a change, so the children created above get the current
		// layer here.
		on_layer(oObj.layer);
	}

	public void onDestroy()
	{
		foreach (syvelinGui3dMeshText _title in m_titles)
		{
			_title.Term();
		}
		m_text.Term();
		m_image.Term();
		m_item.Term();
	}

	/// <summary>
	/// The image on the upper half; below it a row a value, its title on the left third
	/// </summary>
	public void Update()
	{
		// Example with size 3 by 2: _row = 2 * 0.5 / 4 = 0.25, the image is 3 by 1 at the top, and
		// row i starts at y = -1 - 0.25 * i.
		Vector3 _size = m_item.size;
		float _row = _size.y * 0.5f / m_titles.Length;
		m_image.size = new Vector3(_size.x, _size.y * 0.5f, 0f);
		m_image.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		for (int i = 0; i < m_titles.Length; i++)
		{
			float _y = -_size.y * 0.5f - i * _row;
			m_titles[i].containerSize = new Vector3(_size.x / 3f, _row, 0f);
			m_titles[i].transform.localPosition = new Vector3(0f, _y, m_zHeight);
			m_titles[i].Update();
			// Titles take the left third (width 1 in the example) and values the other two thirds
			// from x = 1; a value is 0.9 of the row high and moved down 0.05 of a row, so it sits
			// centred in its row.
			m_values[i].item.size = new Vector3(_size.x * 2f / 3f, _row * 0.9f, 0f);
			m_values[i].item.transform.localPosition = new Vector3(_size.x / 3f, _y - _row * 0.05f, m_zHeight);
			m_values[i].Update();
		}
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();
	}

	/// <summary>
	/// Shows the login and puts the list in edit mode
	/// </summary>
	public void Show(syvelinIGui3dLogin2ItemController item)
	{
		// item must not be null; its properties are read right away.
		m_currentItem = item;
		syvelinLogin2ItemProperties _properties = item.properties;
		titleValue = _properties.name;
		ipAddressValue = _properties.ipAddress;
		userNameValue = _properties.userName;
		passwordValue = _properties.password;
		image = _properties.texture;
		// Update runs after activation, so the layout uses the panel's current size.
		m_item.isActive = true;
		Update();
		// The title bar switches to edit mode only when the item belongs to a list.
		if (item.loginItem != null) item.loginItem.SetTitleBarMode(ELogin2TitelBarMode.Edit);
	}

	/// <summary>
	/// Hides the view and writes the values into the properties of the login
	/// </summary>
	public void Hide()
	{
		if (m_currentItem != null)
		{
			// A new properties object is built from the current one and assigned, rather than the
			// existing one being changed; only name, address, user and password take the view's
			// values. Hide without a prior Show only deactivates the panel.
			syvelinLogin2ItemProperties _properties = new syvelinLogin2ItemProperties(m_currentItem.properties);
			_properties.name = titleValue;
			_properties.ipAddress = ipAddressValue;
			_properties.userName = userNameValue;
			_properties.password = passwordValue;
			m_currentItem.properties = _properties;
		}
		m_currentItem = null;
		m_item.isActive = false;
	}

	private void on_layer(int layer)
	{
		m_text.gameObject.layer = m_image.layer = layer;
		for (int i = 0; i < m_titles.Length; i++)
		{
			m_titles[i].gameObject.layer = layer;
			m_values[i].item.layer = layer;
		}
	}
}
