/*
 * StartBuild first clears any earlier build, then parses the configuration file into the graph and
 * walks every node. Each node whose reference parses as an unsigned integer gets a parameter.
 * Chart and BarGraph nodes also get a button that carries the component. Then a value query is
 * sent for every parameter. The replies and later events reach DispatchData, which hands each
 * frame to the parameters with its uid and to every component's view callback. StopBuild destroys
 * the buttons and empties every list.
 */
using System.Collections.Generic;
using UnityEngine;
using syvelin;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

//
//  The plant of the Eden scene: the configuration's nodes, a parameter for each node with a reference, and a chart
//  or a bar graph for the Chart and BarGraph nodes; the frames of the controller go to the parameters of their uid
//
public class syvelinEdenScenePlantController : syvelinIEdenScenePlantController
{
	public delegate void PtrOnNavigatorChangeCallback(syvelinIEdenScenePlantController sender, string strName);
	public delegate void PtrOnStartBuildCallback(syvelinIEdenScenePlantController sender);
	public delegate void PtrOnEndBuildCallback(syvelinIEdenScenePlantController sender);
	public delegate void PtrOnLogoutCallback(syvelinIEdenScenePlantController sender);

	private Graph									m_graph = new Graph();
	private syvelinIEdenClientController				m_client;
	private List<syvelinEdenParameterController>	m_parameters = new List<syvelinEdenParameterController>();
	private List<syvelinIEdenConponentGui>			m_guis = new List<syvelinIEdenConponentGui>();
	/// <summary>
	/// Button game objects created by create; StopBuild destroys them.
	/// </summary>
	private List<GameObject>						m_objects = new List<GameObject>();
	private PtrOnNavigatorChangeCallback			m_onNavigatorChangeCallback;
	private PtrOnStartBuildCallback					m_onStartBuildCallback;
	private PtrOnEndBuildCallback					m_onEndBuildCallback;
	private PtrOnLogoutCallback						m_onLogoutCallback;

	public PtrOnNavigatorChangeCallback onNavigatorChangeCallback { get { return m_onNavigatorChangeCallback; } set { m_onNavigatorChangeCallback = value; } }
	public PtrOnStartBuildCallback onStartBuildCallback { get { return m_onStartBuildCallback; } set { m_onStartBuildCallback = value; } }
	public PtrOnEndBuildCallback onEndBuildCallback { get { return m_onEndBuildCallback; } set { m_onEndBuildCallback = value; } }
	public PtrOnLogoutCallback onLogoutCallback { get { return m_onLogoutCallback; } set { m_onLogoutCallback = value; } }

	public void StartBuild(syvelinIEdenClientController client, string strDbPath, string strUser)
	{
		// Clears the previous build, so a repeated build does not duplicate parameters or buttons.
		StopBuild();
		// The start callback runs before parsing and the end callback after the queries are sent,
		// so listeners bracket the whole build.
		if (m_onStartBuildCallback != null) m_onStartBuildCallback(this);
		m_client = client;
		m_graph.Parse(strDbPath, strUser);
		syvelin.Console.WriteLine(client.logPrefix + "plant");
		foreach (Tree<Base> _node in Tree<Base>.Traverse(m_graph.root))
		{
			uint _uid;
			// A reference of "42" gives uid 42; a reference that does not parse as an unsigned
			// integer skips the node.
			if (!uint.TryParse(_node.data.reference, out _uid)) continue;
			syvelinIEdenParameterController _parameter = null;
			// Declared inside the loop, so each lambda keeps the name of its own node.
			string _name = _node.data.name;
			if (_node.data.eType == EType.Chart)
			{
				// Charts are placed at x −1.2 and bar graphs at x 1.2.
				syvelinEdenChart _chart = create<syvelinEdenChart>(new Vector3(-1.2f, 0f, 0f));
				_parameter = _chart.syvelinIEdenParameterController;
				m_guis.Add(_chart.syvelinIEdenConponentGui);
				_parameter.onDataCallback += (iFrame) => syvelin.Console.WriteLine("Chart " + _name + ": " + _chart.syvelinIGui3dChartController.meshChart.eType + " " + _chart.syvelinIGui3dChartController.min + ".." + _chart.syvelinIGui3dChartController.max);
			}
			else if (_node.data.eType == EType.BarGraph)
			{
				syvelinEdenBarGraph _bar = create<syvelinEdenBarGraph>(new Vector3(1.2f, 0f, 0f));
				_parameter = _bar.syvelinIEdenParameterController;
				m_guis.Add(_bar.syvelinIEdenConponentGui);
				_parameter.onDataCallback += (iFrame) => syvelin.Console.WriteLine("Bar graph " + _name + ": " + _bar.syvelinIGui3dBarGraphController.value);
			}
			else
			{
				_parameter = new syvelinEdenParameterController();
			}
			// Every parameter, whatever its node type, sends through the client passed to this
			// build.
			_parameter.edenDriver = client;
			_parameter.uid = _uid;
			_parameter.tag = _name;
			_parameter.onDataCallback += (iFrame) => syvelin.Console.WriteLine(client.logPrefix + "parameter " + _name + " (" + iFrame.parameterID + ") = " + iFrame.GetAsString());
			// The list holds the concrete class, so the interface value is cast back; any other
			// implementation would throw InvalidCastException here.
			m_parameters.Add((syvelinEdenParameterController)_parameter);
		}
		// Each parameter queries its value and waits for a response.
		RefreshValues();
		if (m_onEndBuildCallback != null) m_onEndBuildCallback(this);
	}

	public void StopBuild()
	{
		foreach (GameObject _object in m_objects) GameObject.Destroy(_object);
		m_objects.Clear();
		m_parameters.Clear();
		m_guis.Clear();
		// The parsed graph is released after its objects are destroyed.
		m_graph.Destroy();
	}

	public void DispatchData(IFrame iFrame)
	{
		// Iterates over a copy, so a callback that changes m_parameters, such as one that calls
		// StopBuild, does not break the loop.
		foreach (syvelinEdenParameterController _parameter in m_parameters.ToArray())
		{
			// Every parameter with a matching uid receives the frame, including duplicates.
			if (_parameter.uid == iFrame.parameterID) _parameter.DispatchData(iFrame);
		}
		foreach (syvelinIEdenConponentGui _gui in m_guis)
		{
			// Every component's view callback gets every frame, with its parameter id and the
			// value as text, and chooses what applies to it.
			if (_gui.onViewCallback != null) _gui.onViewCallback(iFrame.parameterID, iFrame.GetAsString());
		}
	}

	public void RefreshValues()
	{
		foreach (syvelinEdenParameterController _parameter in m_parameters) _parameter.Query();
	}

	public void Pause(bool bPause)
	{
		// Before the first build there is no client, so pausing is ignored.
		if (m_client == null) return;
		if (bPause) m_client.driver.Pause();
		else m_client.driver.Resume();
	}

	// the view mode (syvelinEEdenConponentGuiViewMode by its name) of every component
	public void SetStateMode(string strMode)
	{
		// The name is matched case-insensitively, and an unknown name throws ArgumentException.
		// With no components nothing is parsed.
		foreach (syvelinIEdenConponentGui _gui in m_guis) _gui.viewMode = (syvelinEEdenConponentGuiViewMode)System.Enum.Parse(typeof(syvelinEEdenConponentGuiViewMode), strMode, true);
	}

	// a component of the plant on a button at the position
	private T create<T>(Vector3 vPosition) where T : MonoBehaviour
	{
		syvelinIGui3dButtonController _btn = syvelinGui3dSystem.Create3dButton().syvelinController;
		// the state 0 that the components show when not waiting for a response
		_btn.item.mesh.SaveCurrentGraphicStateAs(0);
		// The text's current look is also saved as state 0, next to the mesh's.
		_btn.text.SaveCurrentGraphicStateAs(0);
		// The component is added to the button's own game object, so destroying that object in
		// StopBuild removes both.
		T _component = _btn.item.gameObject.AddComponent<T>();
		_btn.item.size = new Vector3(2f, 1f, 0f);
		_btn.item.transform.position = vPosition;
		// Tracked so that StopBuild can destroy it.
		m_objects.Add(_btn.item.gameObject);
		return _component;
	}
}
