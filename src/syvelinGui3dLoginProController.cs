using System.Collections.Generic;
using UnityEngine;

//
//  Login: the list of the saved logins, each with connect, favorite, edit and remove buttons,
//  an add (+) button and the editor of name, host, user and password of a new or an edited login
//
public class syvelinGui3dLoginProController : syvelinIGui3dLoginProController
{
	/// <summary>
	/// a saved login: connection name, host, user, password, favorite and its resources
	/// </summary>
	public class Login
	{
		public string connectionName { get; set; }
		public string hostAddress { get; set; }
		public string userName { get; set; }
		public string userPassword { get; set; }
		public bool isFavorite { get; set; }
		public string color { get; set; }
		public string colorName { get; set; }
		public byte[] image { get; set; }

		public Login(string connectionName, string hostAddress, string userName, string userPassword, bool isFavorite, string color, string colorName, byte[] image)
		{
			this.connectionName = connectionName;
			this.hostAddress = hostAddress;
			this.userName = userName;
			this.userPassword = userPassword;
			this.isFavorite = isFavorite;
			this.color = color;
			this.colorName = colorName;
			this.image = image;
		}

		public override string ToString()
		{
			return connectionName + " (" + userName + "@" + hostAddress + ")";
		}
	}

	// buttons of a login in the list
	private class Row
	{
		public Login								login;
		public syvelinIGui3dButtonProController		connect;
		public syvelinIGui3dButtonProController		favorite;
		public syvelinIGui3dButtonProController		edit;
		public syvelinIGui3dButtonProController		remove;
	}

	// name of a login saved without a name
	private const string NEW_LOGIN_NAME = "New Account";

	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private float								m_zHeight = -0.001f;
	private GameObject							m_list;
	private GameObject							m_editor;
	private syvelinIGui3dButtonProController	m_add;
	private syvelinIGui3dButtonProController	m_ok;
	private syvelinIGui3dButtonProController	m_cancel;
	private syvelinIGui3dTextProController[]	m_fields = new syvelinIGui3dTextProController[4];
	private List<Row>							m_rows = new List<Row>();
	private Row									m_editRow;

	private syvelinGui3dLoginProEvent			m_onConnectLoginCallback;
	private syvelinGui3dLoginProEvent			m_onRemovedLoginCallback;
	private syvelinGui3dLoginProEvent			m_onFavoriteCallback;
	private syvelinGui3dLoginProChangeEvent		m_onChangeLoginCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// a login was clicked to connect
	/// </summary>
	public syvelinGui3dLoginProEvent onConnectLoginCallback { get { return m_onConnectLoginCallback; } set { m_onConnectLoginCallback = value; } }

	/// <summary>
	/// a login was removed
	/// </summary>
	public syvelinGui3dLoginProEvent onRemovedLoginCallback { get { return m_onRemovedLoginCallback; } set { m_onRemovedLoginCallback = value; } }

	/// <summary>
	/// the favorite of a login was switched
	/// </summary>
	public syvelinGui3dLoginProEvent onFavoriteCallback { get { return m_onFavoriteCallback; } set { m_onFavoriteCallback = value; } }

	/// <summary>
	/// a login was edited (new login, old login) or added by the editor (new login, empty login)
	/// </summary>
	public syvelinGui3dLoginProChangeEvent onChangeLoginCallback { get { return m_onChangeLoginCallback; } set { m_onChangeLoginCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "title";
		m_text.anchor = TextAnchor.UpperCenter;
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);

		m_list = new GameObject("list");
		m_list.transform.parent = _gameObject.transform;
		m_editor = new GameObject("editor");
		m_editor.transform.parent = _gameObject.transform;
		m_editor.SetActive(false);

		m_add = create_button(m_list, "+");
		m_add.onClickedCallback += (sender) => { show_editor(null); };
		string[] _placeholders = { "name", "host", "user", "password" };
		for (int i = 0; i < m_fields.Length; i++)
		{
			m_fields[i] = syvelin.Unity.Gui.System.CreateText();
			m_fields[i].item.transform.parent = m_editor.transform;
			m_fields[i].placeholderValue = _placeholders[i];
			m_fields[i].editable = true;
		}
		m_fields[3].text.password = true;
		m_ok = create_button(m_editor, "OK");
		m_ok.onClickedCallback += (sender) => { save_editor(); };
		m_cancel = create_button(m_editor, "Cancel");
		m_cancel.onClickedCallback += (sender) => { show_list(); };
		Update();
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>
	/// adds a row for the login; returns its name, with a '*' more when the name is taken
	/// </summary>
	public string AddLogin(Login login)
	{
		login.connectionName = unique_name(null, login.connectionName);
		Row _row = new Row();
		_row.login = login;
		_row.connect = create_button(m_list, login.connectionName);
		_row.connect.onClickedCallback += (sender) => { if (m_onConnectLoginCallback != null) m_onConnectLoginCallback(this, _row.login); };
		_row.favorite = create_button(m_list, "*");
		_row.favorite.toggle = true;
		_row.favorite.selected = login.isFavorite;
		_row.favorite.onClickedCallback += (sender) =>
		{
			_row.login.isFavorite = sender.selected;
			if (m_onFavoriteCallback != null) m_onFavoriteCallback(this, _row.login);
		};
		_row.edit = create_button(m_list, "edit");
		_row.edit.onClickedCallback += (sender) => { show_editor(_row); };
		_row.remove = create_button(m_list, "x");
		_row.remove.onClickedCallback += (sender) => { RemoveLogin(_row.login.connectionName); };
		m_rows.Add(_row);
		Update();
		return login.connectionName;
	}

	/// <summary>
	/// removes the row of the login and hands it to onRemovedLoginCallback; false when there is none
	/// </summary>
	public bool RemoveLogin(string connectionName)
	{
		Row _row = m_rows.Find((oRow) => oRow.login.connectionName == connectionName);
		if (_row == null)
		{
			return false;
		}
		m_rows.Remove(_row);
		GameObject.Destroy(_row.connect.item.gameObject);
		GameObject.Destroy(_row.favorite.item.gameObject);
		GameObject.Destroy(_row.edit.item.gameObject);
		GameObject.Destroy(_row.remove.item.gameObject);
		Update();
		if (m_onRemovedLoginCallback != null) m_onRemovedLoginCallback(this, _row.login);
		return true;
	}

	// rows of the height of a title bar from the top: the add button, then a login a row, or the editor fields and OK / Cancel
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _height = syvelin.Unity.Gui.System.skin.titelBarHeight;
		float _left = 0f, _right = _size.x, _top = 0f;
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();

		place(m_add, _right - _height, _top, _height, _height);
		for (int i = 0; i < m_rows.Count; i++)
		{
			float _y = _top - _height * (i + 1);
			place(m_rows[i].connect, _left, _y, _size.x - _height * 3f, _height);
			place(m_rows[i].favorite, _right - _height * 3f, _y, _height, _height);
			place(m_rows[i].edit, _right - _height * 2f, _y, _height, _height);
			place(m_rows[i].remove, _right - _height, _y, _height, _height);
		}
		for (int i = 0; i < m_fields.Length; i++)
		{
			place(m_fields[i], _left, _top - _height * (i + 1), _size.x, _height);
		}
		place(m_ok, _left, _top - _height * (m_fields.Length + 1), _size.x * 0.5f, _height);
		place(m_cancel, _size.x * 0.5f, _top - _height * (m_fields.Length + 1), _size.x * 0.5f, _height);
	}

	private syvelinIGui3dButtonProController create_button(GameObject oParent, string label)
	{
		syvelinIGui3dButtonProController _button = syvelin.Unity.Gui.System.CreateButton();
		_button.label = label;
		_button.item.transform.parent = oParent.transform;
		return _button;
	}

	// puts a child with its top left corner at x, y of the login
	private void place(syvelinIGui3dBaseController oChild, float x, float y, float width, float height)
	{
		oChild.item.transform.localPosition = new Vector3(x, y, m_zHeight);
		oChild.item.size = new Vector3(width, height, 0f);
	}

	// the editor of a login of the list, or of a new login when oRow is null
	private void show_editor(Row oRow)
	{
		m_editRow = oRow;
		m_fields[0].textValue = oRow != null ? oRow.login.connectionName : string.Empty;
		m_fields[1].textValue = oRow != null ? oRow.login.hostAddress : string.Empty;
		m_fields[2].textValue = oRow != null ? oRow.login.userName : string.Empty;
		m_fields[3].textValue = oRow != null ? oRow.login.userPassword : string.Empty;
		m_list.SetActive(false);
		m_editor.SetActive(true);
	}

	private void show_list()
	{
		m_editor.SetActive(false);
		m_list.SetActive(true);
	}

	// the edited login takes the place of the old one, a new login is added
	private void save_editor()
	{
		Login _old = m_editRow != null ? m_editRow.login : new Login(string.Empty, string.Empty, string.Empty, string.Empty, false, null, null, null);
		Login _new = new Login(m_fields[0].textValue, m_fields[1].textValue, m_fields[2].textValue, m_fields[3].textValue, _old.isFavorite, _old.color, _old.colorName, _old.image);
		if (m_editRow == null)
		{
			AddLogin(_new);
		}
		else
		{
			_new.connectionName = unique_name(m_editRow, _new.connectionName);
			m_editRow.login = _new;
			m_editRow.connect.label = _new.connectionName;
		}
		show_list();
		if (m_onChangeLoginCallback != null) m_onChangeLoginCallback(this, _new, _old);
	}

	// the logins are saved by name: a name taken by another row gets a '*' more
	private string unique_name(Row oRow, string name)
	{
		string _name = string.IsNullOrEmpty(name) ? NEW_LOGIN_NAME : name;
		foreach (Row _row in m_rows)
		{
			if (_row != oRow && _row.login.connectionName == _name)
			{
				return unique_name(oRow, _name + "*");
			}
		}
		return _name;
	}
}
