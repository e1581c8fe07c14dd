/// <summary>
/// Bar graph exposing its mesh, a min and max range, a value and an Update call.
/// </summary>
public interface syvelinIGui3dBarGraphController : syvelinIGui3dBaseController
{
	syvelinIGui3dMeshBarGraph				meshBarGraph
	{
		get;
	}

	float			min
	{
		get; set;
	}

	float			max
	{
		get; set;
	}

	float			value
	{
		get; set;
	}

	void			Update();
};
