/*
 * Lays out a sub button, a slider and an add button side by side inside one item, as a step tuner.
 * The min, max, step, value and suffix settings pass straight through to the slider, which also
 * supplies the text. A click on sub or add changes value by one step through the slider's own
 * setter. Update runs at the end of onAwake and again on every resize, and recomputes all three
 * sizes from the item's height and width.
 */
using UnityEngine;

//
//  Tuner of the older 3d gui: a slider between a sub button on the left and an add button on the right;
//  a click on add or sub moves the value by a step
//
public class syvelinGui3dTunerController : syvelinIGui3dTunerController
{
	private syvelinGui3dItem					m_item;
	private float								m_zHeight = -0.01f;
	private syvelinIGui3dSliderController		m_tuner;
	private syvelinIGui3dButtonController		m_add;
	private syvelinIGui3dButtonController		m_sub;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_tuner.text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dSliderController tuner { get { return m_tuner; } }
	public syvelinIGui3dButtonController add { get { return m_add; } }
	public syvelinIGui3dButtonController sub { get { return m_sub; } }

	public float min { get { return m_tuner.min; } set { m_tuner.min = value; } }
	public float max { get { return m_tuner.max; } set { m_tuner.max = value; } }
	public float step { get { return m_tuner.step; } set { m_tuner.step = value; } }
	public float value { get { return m_tuner.value; } set { m_tuner.value = value; } }
	public string suffix { get { return m_tuner.suffix; } set { m_tuner.suffix = value; m_tuner.Update(); } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		// The item draws no mesh of its own, so only the slider and buttons are visible.
		m_item.mesh.isEmpty = true;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		// A layer change is copied to the slider and both buttons, so the whole widget stays on
		// one layer.
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_tuner.item.layer = m_add.item.layer = m_sub.item.layer = oObject.layer; };

		m_tuner = syvelinGui3dSystem.Create3dSlider().syvelinController;
		m_tuner.item.transform.parent = oObj.transform;
		m_add = create_button("+");
		// The change goes through the value property, so the slider's setter handles the new
		// value.
		m_add.onClickedCallback += (oBtn) => { value += step; };
		m_sub = create_button("-");
		m_sub.onClickedCallback += (oBtn) => { value -= step; };
		// Runs once all three parts exist, so the first layout does not reach an unset field.
		Update();
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		float _side = _size.y;
		// Both buttons are squares with a side equal to the item height.
		m_sub.item.size = m_add.item.size = new Vector3(_side, _side, 0f);
		m_sub.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_add.item.transform.localPosition = new Vector3(_size.x - _side, 0f, m_zHeight);
		// The slider fills the space between the two squares. For a 3 x 0.5 item, it is 2 wide and
		// starts at x 0.5, and the add button sits at x 2.5. Max keeps the width from going
		// negative when the item is narrower than two squares.
		m_tuner.item.size = new Vector3(Mathf.Max(0f, _size.x - _side * 2f), _side, 0f);
		m_tuner.item.transform.localPosition = new Vector3(_side, 0f, m_zHeight);
		m_sub.Update();
		m_add.Update();
		m_tuner.Update();
	}

	private syvelinIGui3dButtonController create_button(string label)
	{
		syvelinIGui3dButtonController _button = syvelinGui3dSystem.Create3dButton().syvelinController;
		_button.item.transform.parent = m_item.transform;
		_button.text.text = label;
		return _button;
	}
}
