/*
 * onAwake builds the pad's item and ten buttons, one per digit at the index of that digit, and
 * passes layer and transparency changes of the pad on to every button and size changes to Update.
 * Update splits the pad into a grid of three columns and four rows and places and refreshes each
 * button, so a resize lays the digits out again. A click stores its digit first and only then
 * calls onNumberCallback with the controller, so the callback reads the digit from lastNumber.
 */
using UnityEngine;

//
//  Numeric pad: buttons 1 to 9 in three rows and 0 below them; a click keeps its number in lastNumber
//  and calls onNumberCallback
//
public class syvelinGui3dNumericPadProController : syvelinIGui3dNumericPadProController
{
	private syvelinGui3dItem						m_item;
	private float									m_zHeight = -0.001f;
	/// <summary>
	/// Stays -1 until the first click.
	/// </summary>
	private int										m_lastNumber = -1;
	private syvelinIGui3dButtonProController[]		m_numbers = new syvelinIGui3dButtonProController[10];
	private syvelinGui3dNumericPadProNumberEvent	m_onNumberCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dButtonProController[] numbers { get { return m_numbers; } }
	public int lastNumber { get { return m_lastNumber; } }
	public syvelinGui3dNumericPadProNumberEvent onNumberCallback { get { return m_onNumberCallback; } set { m_onNumberCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { foreach (syvelinIGui3dButtonProController _number in m_numbers) _number.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { foreach (syvelinIGui3dButtonProController _number in m_numbers) _number.item.transparency = transparency; };
		for (int i = 0; i < m_numbers.Length; i++)
		{
			// A copy for each pass: the lambda would otherwise capture the single loop variable
			// and see 10 once the loop ends.
			int _number = i;
			m_numbers[i] = syvelin.Unity.Gui.System.CreateButton(m_item, i.ToString(), m_zHeight);
			m_numbers[i].onClickedCallback += (sender) =>
			{
				m_lastNumber = _number;
				if (m_onNumberCallback != null) m_onNumberCallback(this);
			};
		}
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		Vector3 _cell = new Vector3(_size.x / 3f, _size.y / 4f, 0f);
		for (int i = 0; i < m_numbers.Length; i++)
		{
			// 1 2 3 on the top row, 0 in the middle of the bottom one
			int _column = i == 0 ? 1 : (i - 1) % 3;
			// For example i = 5 gives column 1, row 1, the centre cell, and i = 0 gives column 1,
			// row 3.
			int _row = i == 0 ? 3 : (i - 1) / 3;
			m_numbers[i].item.size = _cell;
			// Rows go downwards, so y is negative.
			m_numbers[i].item.transform.localPosition = new Vector3(_cell.x * _column, -_cell.y * _row, m_zHeight);
			m_numbers[i].Update();
		}
		m_item.mesh.Update();
	}
}
