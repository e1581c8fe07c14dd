/*
 * Chart contract with a chart mesh, orientation, background color, scale and a min and max range.
 * Several charts can be allocated and one made current. Text labels can be added or cleared, and
 * content can be built from a JSON string.
 */
using UnityEngine;

public interface syvelinIGui3dChartController : syvelinIGui3dBaseController
{
	syvelinIGui3dMeshChart				meshChart
	{
		get;
	}

	EChartOrientation				eOrientation
	{
		get; set;
	}

	Color							backgroundColor
	{
		get; set;
	}

	float							scale
	{
		get; set;
	}

	float							min
	{
		get; set;
	}

	float							max
	{
		get; set;
	}
	
	
	
	void							SetChartsCount(int count);
	
	void							SetCurrentChart(int id);


		
	void							ClearText();
	
	void							AddText(string strText, Vector3 position, Color color, Vector3 rotation, TextAnchor eAnchor, FontStyle eStyle, int fontSize=-1);



	void							BuildFromJsonData(string strJsonData);
	
	void							Update();
};
